namespace SyneLin.DRDesign
{
	/// <summary>
	/// A position in the XZ plane of a 2D design model.
	/// </summary>
	public class Vector2D
	{
		public double X { get; set; }

		public double Z { get; set; }
	}
}
