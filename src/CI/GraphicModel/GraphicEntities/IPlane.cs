using CI.Geometry3D;

namespace CI.GraphicModel.GraphicEntities
{
	/// <summary>A plane given by a point on it and its normal.</summary>
	public interface IPlane
	{
		IPoint3D Origin { get; }

		Vector3D Normal { get; }

		/// <summary>Signed distance of the point from the plane, positive on the side the normal points to.</summary>
		double SignedDistance(IPoint3D point);
	}
}
