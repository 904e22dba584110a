using System.Collections.Generic;
using SyneLin.AdvanceSteel;
using SyneLin.OpenModel.Connection;
using Xunit;

namespace Tests.Links
{
    public class ConnectionBuilderTests
    {
        // notes each step it is asked to run and the connection data it got
        private sealed class Factory : IFactory
        {
            public readonly List<string> Steps = new List<string>();
            public readonly List<ConnectionData> Data = new List<ConnectionData>();

            private void Step(string name, ConnectionData data) { Steps.Add(name); Data.Add(data); }
            public void AddBeams(ConnectionData conData) => Step("AddBeams", conData);
            public void AddPlates(ConnectionData conData) => Step("AddPlates", conData);
            public void AddBoldGrids(ConnectionData conData) => Step("AddBoldGrids", conData);
            public void AddWelds(ConnectionData conData) => Step("AddWelds", conData);
            public void AddConcreteBlocks(ConnectionData conData) => Step("AddConcreteBlocks", conData);
            public void AddJoin() => Steps.Add("AddJoin");
            public void CreateProject(ConnectionData conData) => Step("CreateProject", conData);
            public void CreateMessages(ConnectionData conData) => Step("CreateMessages", conData);
            public void CreateMembers(ConnectionData conData) => Step("CreateMembers", conData);
            public void CreateSupports(ConnectionData conData) => Step("CreateSupports", conData);
            public void CreateParametricFolder(ConnectionData conData) => Step("CreateParametricFolder", conData);
            public void RunScriptSync() => Steps.Add("RunScriptSync");
        }

        // the model is built by the factory set last: project, messages, members, supports, the
        // parametric folder, all from the one connection, then the script; no Add* step
        [Fact]
        public void TheModelIsBuiltByTheCurrentFactoryInAFixedOrder()
        {
            var first = new Factory();
            var current = new Factory();
            var builder = new ConnectionBuilder(first) { Factory = current };
            var connection = new ConnectionData { ConNo = 3 };

            builder.GenerateModel(connection);

            Assert.Empty(first.Steps);
            Assert.Equal(new[] { "CreateProject", "CreateMessages", "CreateMembers", "CreateSupports", "CreateParametricFolder", "RunScriptSync" }, current.Steps);
            Assert.All(current.Data, d => Assert.Same(connection, d));
        }
    }
}
