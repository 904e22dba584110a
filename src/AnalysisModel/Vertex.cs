using System;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A vertex of a mesh: its id and index in the mesh and its position.</summary>
	[Serializable]
	public class Vertex : IVertex, ICloneable
	{
		public int Id { get; set; }

		public int Index { get; set; }

		public Point3D Point { get; set; }

		public double X
		{
			get { return Point.X; }
		}

		public double Y
		{
			get { return Point.Y; }
		}

		public double Z
		{
			get { return Point.Z; }
		}

		public object Clone()
		{
			var copy = (Vertex)MemberwiseClone();
			copy.Point = Point == null ? null : new Point3D(Point);
			return copy;
		}
	}
}
