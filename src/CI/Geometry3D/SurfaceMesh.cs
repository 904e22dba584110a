using System;
using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A triangulated surface: its points and the triangles indexing them.</summary>
	[Serializable]
	public class SurfaceMesh : ISurfaceMesh
	{
		public SurfaceMesh()
		{
		}

		public SurfaceMesh(int id)
		{
			Id = id;
		}

		public int Id { get; set; }

		public IList<IPoint3D> Points { get; set; } = new List<IPoint3D>();

		public IList<IIndexTriangle> IndexTriangles { get; set; } = new List<IIndexTriangle>();
	}
}
