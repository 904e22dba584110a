using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace CI.GraphicModel.GraphicEntities
{
	/// <summary>
	/// A triangle mesh: its points and the triangles indexing them.
	/// </summary>
	public class Mesh : IMesh
	{
		const double Tolerance = 1e-9;

		readonly List<IPoint3D> points = new List<IPoint3D>();
		readonly List<int[]> triangles = new List<int[]>();

		public IList<IPoint3D> Points => points;

		public IList<int[]> Triangles => triangles;

		public void Merge(ISurfaceMesh surfaceMesh)
		{
			if (surfaceMesh == null)
				return;
			int offset = points.Count;
			points.AddRange(surfaceMesh.Points.Select(p => (IPoint3D)new Point3D(p)));
			triangles.AddRange(surfaceMesh.IndexTriangles.Select(t => new[] { t.T1 + offset, t.T2 + offset, t.T3 + offset }));
		}

		public IMesh CutByPlane(IPlane plane)
		{
			var result = new Mesh();
			var index = new Dictionary<IPoint3D, int>();
			int Add(IPoint3D p)
			{
				if (!index.TryGetValue(p, out int i))
				{
					i = result.points.Count;
					result.points.Add(p);
					index.Add(p, i);
				}
				return i;
			}
			// points on the cut edges, one per cut edge, so neighbouring triangles share them
			var cutPoints = new Dictionary<(int, int), IPoint3D>();
			IPoint3D CutPoint(int a, int b, double da, double db)
			{
				var key = a < b ? (a, b) : (b, a);
				if (!cutPoints.TryGetValue(key, out var p))
				{
					double t = da / (da - db);
					IPoint3D pa = points[a], pb = points[b];
					p = new Point3D(pa.X + (pb.X - pa.X) * t, pa.Y + (pb.Y - pa.Y) * t, pa.Z + (pb.Z - pa.Z) * t);
					cutPoints.Add(key, p);
				}
				return p;
			}
			var distances = points.Select(p => plane.SignedDistance(p)).ToArray();
			foreach (var tri in triangles)
			{
				// Sutherland-Hodgman clipping of the triangle to the half-space behind the plane
				var polygon = new List<IPoint3D>();
				for (int k = 0; k < 3; k++)
				{
					int a = tri[k], b = tri[(k + 1) % 3];
					double da = distances[a], db = distances[b];
					bool inA = da <= Tolerance, inB = db <= Tolerance;
					if (inA)
						polygon.Add(points[a]);
					if (inA != inB && System.Math.Abs(da - db) > Tolerance)
						polygon.Add(CutPoint(a, b, da, db));
				}
				if (polygon.Count < 3)
					continue;
				int first = Add(polygon[0]);
				for (int k = 1; k + 1 < polygon.Count; k++)
					result.triangles.Add(new[] { first, Add(polygon[k]), Add(polygon[k + 1]) });
			}
			return result;
		}

		public ISurfaceMesh ToClosedMesh()
		{
			var closed = new Mesh();
			closed.points.AddRange(points);
			closed.triangles.AddRange(triangles.Select(t => (int[])t.Clone()));
			// boundary edges are used by one triangle only; they are kept in the direction of that triangle
			var edgeUse = new Dictionary<(int, int), int>();
			foreach (var t in triangles)
				for (int k = 0; k < 3; k++)
				{
					int a = t[k], b = t[(k + 1) % 3];
					var key = a < b ? (a, b) : (b, a);
					edgeUse[key] = edgeUse.TryGetValue(key, out int n) ? n + 1 : 1;
				}
			var next = new Dictionary<int, int>();
			foreach (var t in triangles)
				for (int k = 0; k < 3; k++)
				{
					int a = t[k], b = t[(k + 1) % 3];
					if (edgeUse[a < b ? (a, b) : (b, a)] == 1 && !next.ContainsKey(a))
						next.Add(a, b);
				}
			// each loop of boundary edges is capped by a fan from its centre, turned against the
			// boundary edges so the cap faces outwards like the rest of the mesh
			var visited = new HashSet<int>();
			foreach (int start in next.Keys.ToList())
			{
				if (visited.Contains(start))
					continue;
				var loop = new List<int>();
				int current = start;
				while (!visited.Contains(current) && next.TryGetValue(current, out int following))
				{
					visited.Add(current);
					loop.Add(current);
					current = following;
				}
				if (loop.Count < 3 || current != start)
					continue;
				var centre = new Point3D(loop.Average(i => points[i].X), loop.Average(i => points[i].Y), loop.Average(i => points[i].Z));
				int c = closed.points.Count;
				closed.points.Add(centre);
				for (int k = 0; k < loop.Count; k++)
					closed.triangles.Add(new[] { c, loop[(k + 1) % loop.Count], loop[k] });
			}
			return closed.GetSurfaceMesh();
		}

		public ISurfaceMesh GetSurfaceMesh()
		{
			var surface = new SurfaceMesh();
			foreach (var p in points)
				surface.Points.Add(p);
			foreach (var t in triangles)
				surface.IndexTriangles.Add(new IndexTriangle { T1 = t[0], T2 = t[1], T3 = t[2] });
			return surface;
		}
	}
}
