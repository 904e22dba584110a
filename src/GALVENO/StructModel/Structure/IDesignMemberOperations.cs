using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The operations (connection commands: welds, cuts, plates, lateral-torsional restraints ...)
	/// applied to one design member, stored under the member's id.
	/// </summary>
	public interface IDesignMemberOperations
	{
		/// <summary>The id of the design member the operations belong to.</summary>
		int GetId();

		/// <summary>All operations of the member, in the order they are applied.</summary>
		IList<IConnectionCmdData> Operations { get; }

		/// <summary>The connection operations of the member (its connection commands).</summary>
		IEnumerable<IConnectionCmdData> GetConnectionData();

		/// <summary>The lateral-torsional restraints set on the member.</summary>
		IEnumerable<IConnectionCmdData> LatTorRestraints { get; }
	}
}
