namespace CI.GraphicModel.Mesh
{
	/// <summary>Result values of a triangle or quadrilateral element (up to four corners).</summary>
	public class ElementValues : ElementValuesBase
	{
		public ElementValues() : base(0)
		{
		}
	}
}
