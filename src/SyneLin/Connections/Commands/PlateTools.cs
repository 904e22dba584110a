using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Helpers on the plates of a connection.
	/// </summary>
	public static class PlateTools
	{
		/// <summary>
		/// Width of a plate of a member: the extent of its outline (global points) across the member's
		/// axis (the X axis of the member's LCS) in the plane of the plate, e.g. the depth of a web or the
		/// width of a flange.
		/// </summary>
		public static double PlateWidth(this IPlate plate)
		{
			Vector3D across = (plate.Geometry.LCS.AxisZ * plate.Assembly.LCS.AxisX).Normalize;
			double min = double.MaxValue, max = double.MinValue;
			foreach (ISegment3D segment in plate.Geometry.Outline.Segments)
			{
				double d = across | new Vector3D(segment.StartPoint);
				min = System.Math.Min(min, d);
				max = System.Math.Max(max, d);
			}

			return max - min;
		}

		/// <summary>
		/// Whether the planes of two plates are parallel: their normals (the Z axes of their LCS) make an angle
		/// within <paramref name="angleTolerance"/> (radians, small) of 0 or pi.
		/// </summary>
		public static bool ArePlatesParallel(IPlate plate1, IPlate plate2, double angleTolerance)
		{
			return GeomOperation.IsParallel(plate1.Geometry.LCS.AxisZ, plate2.Geometry.LCS.AxisZ, angleTolerance);
		}

		/// <summary>
		/// Whether a point (global) lies on the plate: inside its outline or on its edge (within 1 mm), and no
		/// farther from its plane than the plate's thickness.
		/// </summary>
		public static bool IsPointInsidePlate(System.Windows.Media.Media3D.Point3D point, IPlate plate)
		{
			if (plate == null)
			{
				return false;
			}

			IntersectionResults position = GeomOperation.GetPointPosition(plate.Geometry.Outline, point.ToIPoint3D(), 1e-3, plate.Thickness, false);
			return position == IntersectionResults.Inside || position == IntersectionResults.OnEdge;
		}

		/// <summary>
		/// The edges of the plate's outline with their edge numbers, counted from 1 in the order of
		/// the outline (the numbering the weld parameters use, e.g. SurfaceEdgeInx).
		/// </summary>
		public static IEnumerable<Tuple<int, ISegment3D>> GetSegments(IPlate plate)
		{
			int edgeNumber = 0;
			foreach (ISegment3D segment in plate.Geometry.Outline.Segments)
			{
				yield return new Tuple<int, ISegment3D>(++edgeNumber, segment);
			}
		}
	}
}
