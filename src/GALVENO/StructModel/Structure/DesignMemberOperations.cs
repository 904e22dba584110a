using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The operations applied to one design member, kept under the member's id (<see cref="Uid"/>).
	/// </summary>
	public class DesignMemberOperations : IDesignMemberOperations
	{
		/// <summary>The id of the design member the operations belong to.</summary>
		public int Uid { get; set; }

		/// <summary>All operations of the member, in the order they are applied.</summary>
		public List<IConnectionCmdData> Operations { get; } = new List<IConnectionCmdData>();

		IList<IConnectionCmdData> IDesignMemberOperations.Operations => Operations;

		/// <summary>The lateral-torsional restraints among the operations.</summary>
		public IEnumerable<IConnectionCmdData> LatTorRestraints => Operations.Where(op => op is LateralTorsionalRestraintData);

		public int GetId() => Uid;

		/// <summary>The operations that build the member's connections: all but the lateral-torsional restraints.</summary>
		public IEnumerable<IConnectionCmdData> GetConnectionData() => Operations.Where(op => !(op is LateralTorsionalRestraintData));
	}
}
