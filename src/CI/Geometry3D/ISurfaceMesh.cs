using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A triangulated surface: its points and the triangles indexing them.</summary>
	public interface ISurfaceMesh
	{
		int Id { get; }

		IList<IPoint3D> Points { get; }

		IList<IIndexTriangle> IndexTriangles { get; }
	}
}
