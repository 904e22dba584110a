namespace CI.GraphicModel.Mesh
{
	/// <summary>
	/// Result values of a polygonal element: one a corner, and the value at its centre.
	/// </summary>
	public class ElementPolyValues : ElementValuesBase
	{
		public ElementPolyValues(int count) : base(count)
		{
		}

		/// <summary>The value at the centre of the element.</summary>
		public NodeValue CenterValue { get; set; }

		/// <summary>The value inside the element (its centre value).</summary>
		public NodeValue InsideValue
		{
			get => CenterValue;
			set => CenterValue = value;
		}
	}
}
