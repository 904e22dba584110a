using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.DRDesign.Calculation.Reinforcement.Geom
{
	/// <summary>Geometry helpers over the triangle meshes of shell parts.</summary>
	public static class ModelCreatorShellEx
	{
		/// <summary>
		/// Intersects the line through start with the given direction with the triangles of the
		/// meshes and writes the hit nearest to start into intersectionPoint (left as it is when
		/// nothing is hit). With halfLine only hits in the direction count, not those behind start.
		/// </summary>
		public static bool IntersectLineSurface(IList<ISurfaceMesh> meshes, IPoint3D start, Vector3D direction, bool halfLine, ref IPoint3D intersectionPoint, double tolerance)
		{
			double best = double.MaxValue;
			if (meshes == null)
			{
				return false;
			}

			foreach (ISurfaceMesh mesh in meshes)
			{
				foreach (IIndexTriangle tr in mesh.IndexTriangles)
				{
					// Moller-Trumbore: t is the line parameter, u and v the barycentric coordinates.
					Vector3D a = new Vector3D(mesh.Points[tr.T1]);
					Vector3D e1 = new Vector3D(mesh.Points[tr.T2]) - a;
					Vector3D e2 = new Vector3D(mesh.Points[tr.T3]) - a;
					Vector3D p = direction * e2;
					double det = e1 | p;
					if (Math.Abs(det) < 1e-12)
					{
						continue;
					}

					Vector3D s = new Vector3D(start) - a;
					double u = (s | p) / det;
					Vector3D q = s * e1;
					double v = (direction | q) / det;
					if (u < -tolerance || v < -tolerance || u + v > 1.0 + tolerance)
					{
						continue;
					}

					double t = (e2 | q) / det;
					if ((halfLine && t < -tolerance) || Math.Abs(t) >= best)
					{
						continue;
					}

					best = Math.Abs(t);
					intersectionPoint = start + direction * t;
				}
			}

			return best < double.MaxValue;
		}
	}
}
