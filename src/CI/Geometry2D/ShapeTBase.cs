using System;

namespace CI.Geometry2D
{
	/// <summary>The dimensions of a T: height <see cref="H"/>, web thickness <see cref="TW"/>, flange width <see cref="BF"/> and thickness <see cref="TF"/>, and <see cref="Offset"/> (the haunch a composite section reads).</summary>
	[Serializable]
	public class ShapeTBase : Region2D
	{
		public double H { get; set; }

		public double TW { get; set; }

		public double BF { get; set; }

		public double TF { get; set; }

		public double Offset { get; set; }
	}
}
