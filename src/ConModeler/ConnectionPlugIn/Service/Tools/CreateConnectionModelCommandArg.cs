/*
 * Argument bag for creating a connection model: the connection data contract, an operations
 * interface, a library command factory and a list of operation command ids that filters which
 * earlier items are output.
 */
using ConModeler.ConnectionPlugIn.Tools;
using SyneLin.ConnectionService;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public class CreateConnectionModelCommandArg
    {
        /// <summary>
        /// List of commands to output previously executed items
        /// </summary>
        public IList<int> OperationCommandsFilter { get; set; }
        public ConnectionDataContract WsData { get; set; }
		public IConnectionOperations ConnectionOperations { get; set; }
		public LibCommandFactory LibCmdFactory { get; set; }
    }
}
