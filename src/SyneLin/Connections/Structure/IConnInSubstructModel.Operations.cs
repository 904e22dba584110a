using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Structure
{
	public partial interface IConnInSubstructModel
	{
		/// <summary>
		/// The operations (connection commands) that build this connection, in the order they are
		/// applied; empty for a connection with no operations.
		/// </summary>
		IList<IConnectionCmdData> Operations { get; }
	}
}
