using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A planar region in 3D: an outline and openings.</summary>
	public interface IRegion3D
	{
		IPolyLine3D Outline { get; set; }

		IList<IPolyLine3D> Openings { get; }

		/// <summary>The local coordinate system of the region.</summary>
		IMatrix44 LCS { get; }
	}
}
