using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Common.Parameters;
using Xunit;

namespace Tests.ConModeler
{
    public class UpdateParametersCommandTests
    {
        // new values reach the connection's parameters by their user identifier; values for
        // identifiers the connection lacks are dropped; the command then tells it may have changed
        [Fact]
        public void NewValuesAreSetByIdentifier()
        {
            var width = new ParameterData { Identifier = "Width", Value = 0.2 };
            var bolt = new ParameterData { Identifier = "Bolt", Value = "M16" };
            var command = new UpdateParametersCommand();
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            command.Execute(new UpdateParametersCmdParam
            {
                Parameters = new Dictionary<int, ParameterData> { [1] = width, [2] = bolt },
                NewParamValues = new List<ParameterData> { new ParameterData { Identifier = "Bolt", Value = "M20" }, new ParameterData { Identifier = "Height", Value = 0.5 } },
            });

            Assert.Equal("M20", bolt.Value);
            Assert.Equal(0.2, width.Value);
            Assert.Equal(1, raised);
        }
    }
}
