using System;

namespace CI.GiCL2D
{
	/// <summary>A 2D point.</summary>
	[Serializable]
	public class Point2D
	{
		public Point2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }
	}
}
