using System;
using ConModeler.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.ConModeler
{
    public class DataHelpersTests
    {
        // the project summary for exchange: the project's data, its design code by name and one
        // entry a connection (name, id, description, identifier)
        [Fact]
        public void ProjectInfoSummarisesProjectAndConnections()
        {
            var project = new ConDataContract();
            project.ProjectData.Name = "Hall";
            project.ProjectData.Number = "P-12";
            project.ProjectData.Author = "JN";
            project.ProjectData.CountryCode = CodeType.ACI_318;
            var connection = ConnData.Default;
            connection.Id = 4;
            connection.Header.Name = "Knee";
            connection.Header.Description = "eaves";
            project.Connections[4] = connection;

            var info = project.GetProjectInfo();

            Assert.Equal(("Hall", "P-12", "JN", CodeType.ACI_318.ToString()), (info.Name, info.ProjectNumber, info.Author, info.DesignCode));
            var only = Assert.Single(info.Connections);
            Assert.Equal((4, "Knee", "eaves", connection.Header.ConnectionID.ToString()), (only.Id, only.Name, only.Description, only.Identifier));
        }
    }
}
