using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A face of a circumscribed box: a point on its plane, the outward normal and the plates lying
	/// on it.
	/// </summary>
	public class VirtualSurface : IVirtualSurface
	{
		public VirtualSurface(Point3D pointOnPlane, Vector3D normalVector, IEnumerable<IPlate> associatedPlates)
		{
			PointOnPlane = pointOnPlane;
			NormalVector = normalVector;
			AssociatedPlates = associatedPlates.ToArray();
		}

		public VirtualSurface(VirtualSurface source)
			: this(source.PointOnPlane, source.NormalVector, source.AssociatedPlates)
		{
		}

		/// <summary>
		/// Copy whose plates are replaced by their new instances, looked up by plate Id.
		/// </summary>
		public VirtualSurface(VirtualSurface source, IDictionary<int, IPlate> plateConversionTable)
			: this(source.PointOnPlane, source.NormalVector, source.AssociatedPlates.Select(p => plateConversionTable[p.Id]))
		{
		}

		public IPlate[] AssociatedPlates { get; }

		public Point3D PointOnPlane { get; set; }

		public Vector3D NormalVector { get; }

		public Plane3D GetPlane()
		{
			return new Plane3D(PointOnPlane, NormalVector);
		}
	}
}
