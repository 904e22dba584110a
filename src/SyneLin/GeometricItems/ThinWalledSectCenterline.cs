namespace SyneLin.GeometricItems
{
	/// <summary>A thin-walled section given by its centreline, the wall thickness and the inner radius of its folds.</summary>
	public class ThinWalledSectCenterline
	{
		public Polyline Centerline { get; set; }

		public double Thickness { get; set; }

		public double InnerRadius { get; set; }
	}
}
