using CI.Geometry3D;

namespace PrideZa.TeklaStructuresPlugin.Utilities
{
	/// <summary>Conversions of the project's 3D geometry to the Tekla Structures API's (same coordinates, no change of units).</summary>
	public static partial class TeklaExtensions
	{
		/// <summary>The point as a Tekla point.</summary>
		public static global::Tekla.Structures.Geometry3d.Point ToTeklaPoint(this IPoint3D point) => new global::Tekla.Structures.Geometry3d.Point(point.X, point.Y, point.Z);

		/// <summary>The Tekla point as a point of the project's 3D geometry.</summary>
		public static Point3D ToPoint3D(this global::Tekla.Structures.Geometry3d.Point point) => new Point3D(point.X, point.Y, point.Z);

		/// <summary>The vector as a Tekla vector.</summary>
		public static global::Tekla.Structures.Geometry3d.Vector ToTeklaVector(this Vector3D vector) => new global::Tekla.Structures.Geometry3d.Vector(vector.DirectionX, vector.DirectionY, vector.DirectionZ);
	}
}
