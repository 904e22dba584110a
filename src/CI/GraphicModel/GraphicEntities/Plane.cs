using CI.Geometry3D;

namespace CI.GraphicModel.GraphicEntities
{
	/// <summary>A plane given by a point on it and its normal (kept of unit length).</summary>
	public class Plane : IPlane
	{
		public Plane(IPoint3D origin, Vector3D normal)
		{
			Origin = origin;
			double length = normal.Magnitude;
			Normal = length > 0 ? new Vector3D(normal.DirectionX / length, normal.DirectionY / length, normal.DirectionZ / length) : new Vector3D(normal);
		}

		public IPoint3D Origin { get; }

		public Vector3D Normal { get; }

		public double SignedDistance(IPoint3D point) =>
			(point.X - Origin.X) * Normal.DirectionX + (point.Y - Origin.Y) * Normal.DirectionY + (point.Z - Origin.Z) * Normal.DirectionZ;
	}
}
