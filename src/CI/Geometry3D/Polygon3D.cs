using System;
using System.Collections.Generic;
using System.Linq;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>A planar polygon in 3D given by its vertices; a closed one repeats its first vertex at the end.</summary>
	[Serializable]
	public class Polygon3D : List<WM.Point3D>, IPolygon3D
	{
		public Polygon3D()
		{
		}

		public Polygon3D(int capacity)
			: base(capacity)
		{
		}

		/// <summary>A copy of the given vertices.</summary>
		public Polygon3D(IEnumerable<WM.Point3D> points)
			: base(points)
		{
		}

		/// <summary>The vertices of <paramref name="polyline"/>: the start of each segment, points along each arc at most 10 degrees apart, and the end of the last segment.</summary>
		public Polygon3D(IPolyLine3D polyline)
		{
			var points = new List<IPoint3D>();
			GeomOperation.ConvertPolylineToPointList(polyline, points, true, 10);
			AddRange(points.Select(p => p.ToMediaPoint()));
		}

		public void Add(IPoint3D point) => Add(point.ToMediaPoint());

		public void Insert(int index, IPoint3D point) => Insert(index, point.ToMediaPoint());

		/// <summary>Normal of the polygon's plane (Newell's method; zero length for a degenerate polygon).</summary>
		public WM.Vector3D GetNormal()
		{
			var n = new WM.Vector3D();
			for (int i = 0; i < Count; i++)
			{
				WM.Point3D a = this[i], b = this[(i + 1) % Count];
				n += new WM.Vector3D((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
			}

			return n.Length > 0 ? n / n.Length : n;
		}

		/// <summary>The plane the polygon lies in.</summary>
		public Plane3D GetPlane() => new Plane3D(Count > 0 ? this[0] : new WM.Point3D(), GetNormal());
	}
}
