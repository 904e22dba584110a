namespace SyneLin.Connections.Model
{
	public partial class LateralTorsionalRestraintArea
	{
		/// <summary>Repository the area is registered in.</summary>
		public object Owner { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.PointSupportNode StartNode { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.PointSupportNode EndNode { get; set; }

		/// <summary>Outline of the restraint, as last given to SetOutline; null until then.</summary>
		public CI.Geometry3D.IPolyLine3D Outline { get; private set; }

		/// <inheritdoc/>
		public void SetOutline(CI.Geometry3D.IPolyLine3D outline)
		{
			Outline = outline;
		}

		/// <summary>
		/// The torsional restraint is the rotation about X and the lateral one the displacement
		/// along Y, as DebuggerDisplay reads them (TorsionalRestraint.Rx, LateralRestraint.Y). The
		/// supports keep no stiffness, so the parameter's stiffness values are not taken here.
		/// </summary>
		public void UpdateRest(SyneLin.Connections.ILateralTorsionalRestraintParam param)
		{
			DiscreteSpacing = param.DiscreteSpacing;
			TorsionalRestraint.SupportTypeRX = param.TorsionalRestraintType;
			LateralRestraint.SupportTypeY = param.LateralRestraintType;
		}
	}
}
