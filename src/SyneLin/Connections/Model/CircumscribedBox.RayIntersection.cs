using System;
using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
	public partial class CircumscribedBox
	{
		/// <summary>
		/// Enlarges the box by the distance on every side: the minimum corner moves by -distance and
		/// the maximum corner by +distance along X, Y and Z.
		/// </summary>
		public void Extend(double distance)
		{
			MinimumValue.X -= distance;
			MinimumValue.Y -= distance;
			MinimumValue.Z -= distance;
			MaximumValue.X += distance;
			MaximumValue.Y += distance;
			MaximumValue.Z += distance;
		}

		/// <summary>The slab test of <see cref="Intersects(BoundingBox3D, ref Ray)"/> against this box.</summary>
		public bool Intersects(ref Ray ray)
		{
			return Intersects(this, ref ray);
		}

		/// <summary>
		/// Slab test of the line Origin + t * Direction against the box (both in the same
		/// coordinates). The ray's Tmin and Tmax are narrowed to the parameters where the line enters
		/// and leaves the box; true when the line crosses the box (Tmin &lt;= Tmax). A direction
		/// component of zero is a line parallel to that pair of faces: it crosses only when the origin
		/// lies between them.
		/// </summary>
		public static bool Intersects(BoundingBox3D box, ref Ray ray)
		{
			double tMin = ray.Tmin;
			double tMax = ray.Tmax;
			double[] origin = { ray.Origin.X, ray.Origin.Y, ray.Origin.Z };
			double[] direction = { ray.Direction.X, ray.Direction.Y, ray.Direction.Z };
			double[] min = { box.MinimumValue.X, box.MinimumValue.Y, box.MinimumValue.Z };
			double[] max = { box.MaximumValue.X, box.MaximumValue.Y, box.MaximumValue.Z };
			for (int i = 0; i < 3; i++)
			{
				if (direction[i] == 0.0)
				{
					if (origin[i] < min[i] || origin[i] > max[i])
					{
						return false;
					}

					continue;
				}

				double t1 = (min[i] - origin[i]) / direction[i];
				double t2 = (max[i] - origin[i]) / direction[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax)
				{
					return false;
				}
			}

			ray.Tmin = tMin;
			ray.Tmax = tMax;
			return true;
		}

		/// <summary>
		/// True when the two planes are parallel (they have no line in common); otherwise false, and
		/// line is the line where they meet.
		/// </summary>
		public bool IsParallel(Plane3D plane1, Plane3D plane2, out StraightLine line)
		{
			line = default(StraightLine);
			if (!Plane3D.GetIntersection(plane1, plane2, out WM.Point3D point, out WM.Vector3D direction))
			{
				return true;
			}

			line = new StraightLine(ref point, ref direction);
			return false;
		}
	}
}
