using System.Windows.Media;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
	/// <summary>
	/// One band of a result palette: the values from MinValue to MaxValue are drawn in Color.
	/// </summary>
	public class Isoband
	{
		public Isoband(int inx)
		{
			Inx = inx;
		}

		/// <summary>Index of the band in its palette.</summary>
		public int Inx { get; set; }

		public double MinValue { get; set; }

		public double MaxValue { get; set; }

		public Color Color { get; set; }

		/// <summary>The lower limit of the band (its MinValue).</summary>
		public double LowerLimit => MinValue;

		/// <summary>The higher limit of the band (its MaxValue).</summary>
		public double HigherLimit => MaxValue;

		/// <summary>True when the value lies in the band (MinValue included, MaxValue excluded).</summary>
		public bool Contains(double value) => value >= MinValue && value < MaxValue;
	}
}
