namespace CI.GraphicModel.Strategy
{
	/// <summary>
	/// Drawing of point-like elements (loads, leader lines, bolts) in a 3D scene.
	/// </summary>
	public static class PointStrategy
	{
		/// <summary>Which colour a point element is drawn in.</summary>
		public enum ColorType
		{
			Default,
			WarningColor,
		}

		/// <summary>Shape of the label frame of a point element.</summary>
		public enum PointStrategyTypes
		{
			Rectangle,
			Oval,
		}
	}
}
