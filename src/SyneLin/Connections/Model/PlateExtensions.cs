using System.Collections.Generic;
using System.Linq;
using CI.GiCL2D;

namespace SyneLin.Connections.Model
{
	/// <summary>What a plate of a connection is: part of a member, a flange.</summary>
	public static class PlateExtensions
	{
		/// <summary>True for a plate of a member's cross-section (the plate's assembly is a member).</summary>
		public static bool IsPlateOfMember(this IPlate plate) => plate.Assembly is IConnectedBeam;

		/// <summary>True for a flange of a member (top, bottom, left or right flange).</summary>
		public static bool IsFlange(this IPlate plate)
		{
			switch (plate.PartType)
			{
				case ConnectionPartType.TopFlange:
				case ConnectionPartType.BottomFlange:
				case ConnectionPartType.FlangeLeft:
				case ConnectionPartType.FlangeRight:
				case ConnectionPartType.BeamFlange:
				case ConnectionPartType.ColumnFlange:
					return true;
				default:
					return false;
			}
		}

		/// <summary>True when the plates' planes are parallel within the angle tolerance (radians).</summary>
		public static bool AreParallel(IPlate plate1, IPlate plate2, double tolerance) =>
			CI.Geometry3D.GeomOperation.IsParallel(plate1.Plane.Normal, plate2.Plane.Normal, tolerance);

		/// <summary>The outline and openings of the plate in its LCS, as a drawing path.</summary>
		public static Path2D GetShape(this IPlate plate) =>
			CI.Geometry2D.ConvertorGeometry2DToPath2D.Convert(CI.Geometry3D.GeomOperation.ConvertTo2D(plate.LCS, plate.Geometry));

		/// <summary>True when a weld of the plate joins it to one of the parts.</summary>
		public static bool IsConnectedToPart(this IPlate plate, IEnumerable<IPlate> parts) =>
			plate.MyWelds.Any(w => w.ConnectedParts.Any(p => p != plate && p is IPlate q && parts.Contains(q)));

		/// <summary>The plane parallel to the plate's plane through the given point.</summary>
		public static CI.Geometry3D.Plane3D PlaneThroughPoint(this IPlate plate, ref System.Windows.Media.Media3D.Point3D point) =>
			new CI.Geometry3D.Plane3D(point, plate.Plane.Normal);

		/// <summary>
		/// Identifying details of the plate for debugging texts (name and assembly are given
		/// separately): its id, unique id and the operation that made it.
		/// </summary>
		public static string GetDebugInfo(this IPlate plate) =>
			string.Format(System.Globalization.CultureInfo.InvariantCulture, "Id={0}, UniqueId={1}, OperationId={2}", plate.Id, plate.UniqueId, plate.OperationId);

		/// <summary>
		/// The surface of the plate (upper or lower) that lies nearer to the point, e.g. the face a
		/// member is cut to when the point is on the member's centre line; on a tie the upper surface.
		/// </summary>
		public static CI.Geometry3D.Plane3D GetSurfacePlane(this IPlate plate, ref System.Windows.Media.Media3D.Point3D point)
		{
			PlateSurface upper = plate.UpperPlane;
			PlateSurface lower = plate.LowerPlane;
			return System.Math.Abs(CI.Geometry3D.Plane3DExtensions.GetPointDistance(lower, ref point)) < System.Math.Abs(CI.Geometry3D.Plane3DExtensions.GetPointDistance(upper, ref point)) ? lower : upper;
		}


		/// <summary>
		/// A copy of the plate (see the Plate copy constructor): its region and LCS are copied, so it
		/// keeps the geometry the plate had when the copy was taken.
		/// </summary>
		public static IPlate Clone(this IPlate plate) => new Plate(plate);

		/// <summary>Orders (distance, plate) pairs by distance, nearest first.</summary>
		public static int TupleDoublePltComparer(System.Tuple<double, IPlate> a, System.Tuple<double, IPlate> b) => a.Item1.CompareTo(b.Item1);
	}
}
