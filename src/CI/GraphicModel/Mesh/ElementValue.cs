namespace CI.GraphicModel.Mesh
{
	/// <summary>A result value of an element at one of its nodes.</summary>
	public class ElementValue : NodeValue
	{
		public ElementValue(int nodeId, double value) : base(nodeId, value)
		{
		}
	}
}
