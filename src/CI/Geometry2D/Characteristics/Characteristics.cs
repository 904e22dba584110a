using System;

namespace CI.Geometry2D.Characteristics
{
	/// <summary>Area and centroid of a 2D region.</summary>
	[Serializable]
	public struct Characteristics
	{
		public double Area { get; set; }

		public double CentroidX { get; set; }

		public double CentroidY { get; set; }
	}
}
