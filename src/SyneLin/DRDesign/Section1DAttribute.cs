namespace SyneLin.DRDesign
{
	/// <summary>
	/// Attribute of a section line cut across a 1D member: the group of the member's exterior parts
	/// it belongs to and the extra span the cut reaches beyond the layer rectangle.
	/// </summary>
	public class Section1DAttribute
	{
		public Model2DGroup ExteriorGroup { get; set; }

		public double LayerRect { get; set; }
	}
}
