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

		/// <summary>
		/// Keeps the outline of the restraint (the restraint line laid on the plate, given with the
		/// plate thickness), replacing any earlier one.
		/// </summary>
		void SetOutline(CI.Geometry3D.IPolyLine3D outline);

		/// <summary>
		/// Takes from the command parameter the values that the command does not set one by one:
		/// the discrete spacing and the restraint types (torsional about X, lateral along Y).
		/// </summary>
		void UpdateRest(SyneLin.Connections.ILateralTorsionalRestraintParam param);
	}
}
