using System.Collections.Generic;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>A planar polygon in 3D given by its vertices; a closed one repeats its first vertex at the end.</summary>
	public interface IPolygon3D : IList<WM.Point3D>
	{
	}
}
