using System.Collections.Generic;

namespace CI.Geometry2D
{
	/// <summary>A 2D region: a closed outline and closed openings.</summary>
	public interface IRegion2D
	{
		IPolyLine2D Outline { get; set; }

		IList<IPolyLine2D> Openings { get; }

		/// <summary>The angle (in degrees) arcs of the region are cut into straight pieces by.</summary>
		double ArcDiscrAngle { get; set; }

		/// <summary>Area of the outline less the openings.</summary>
		double Area { get; }

		IRegion2D Clone();
	}
}
