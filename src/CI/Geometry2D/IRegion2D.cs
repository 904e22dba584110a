using System.Collections.Generic;

namespace CI.Geometry2D
{
	/// <summary>A 2D region: a closed outline and closed openings.</summary>
	public interface IRegion2D
	{
		IPolyLine2D Outline { get; set; }

		IList<IPolyLine2D> Openings { get; }

		IRegion2D Clone();
	}
}
