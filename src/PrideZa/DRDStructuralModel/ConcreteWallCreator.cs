using System.Windows;
using CI.Geometry2D;

namespace PrideZa.DRDStructuralModel
{
	/// <summary>
	/// Geometry helpers for concrete walls.
	/// </summary>
	public static class ConcreteWallCreator
	{
		/// <summary>The centroid of <paramref name="region"/> (openings taken out).</summary>
		public static Point GetCentroid(IRegion2D region)
		{
			var characteristics = new Region2DCharacteristics().GetCharacteristics(region);
			return new Point(characteristics.CentroidX, characteristics.CentroidY);
		}
	}
}
