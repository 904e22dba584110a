using System;

namespace CI.Geometry2D
{
	/// <summary>An I section with haunches and chamfers: the region and the nine dimensions it is given by.</summary>
	[Serializable]
	public class BeamShapeIHaunchChamfer : Region2D
	{
		public double Bbf { get; set; }

		public double Hbf { get; set; }

		public double Hbfh { get; set; }

		public double Bw { get; set; }

		public double H { get; set; }

		public double Htfh { get; set; }

		public double Htf { get; set; }

		public double Btf { get; set; }

		public double Bwh { get; set; }
	}
}
