using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Model
{
	public partial interface ILateralTorsionalRestraintArea
	{
		/// <summary>
		/// Support node at the start of the restraint, with its local coordinate system and
		/// connection state.
		/// </summary>
		PointSupportNode StartNode { get; set; }

		/// <summary>
		/// Support node at the end of the restraint, with its local coordinate system and connection
		/// state.
		/// </summary>
		PointSupportNode EndNode { get; set; }
	}
}
