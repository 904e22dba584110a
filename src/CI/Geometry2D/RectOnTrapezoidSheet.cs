using System;

namespace CI.Geometry2D
{
	/// <summary>A rectangle on a trapezoidal sheet: the region and the six dimensions it is given by.</summary>
	[Serializable]
	public class RectOnTrapezoidSheet : Region2D
	{
		public double bw { get; set; }

		public double h { get; set; }

		public double sh { get; set; }

		public double swA { get; set; }

		public double swB { get; set; }

		public double swBTot { get; set; }
	}
}
