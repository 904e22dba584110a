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
	}
}
