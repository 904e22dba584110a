using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Helpers over the identifiers of the connection model's items.
	/// </summary>
	public static class ConnectionModelTools
	{
		/// <summary>
		/// Bit 30 flags an id given an offset (added members and the like); masking it off gives
		/// the plain id shown to the user, e.g. 2^30 + 3 gives 3 and 3 stays 3.
		/// </summary>
		private const int IdFlagBit = 1 << 30;

		public static int MaskNodeId(int id)
		{
			return id & ~IdFlagBit;
		}

		/// <summary>
		/// The plates whose plane is perpendicular to the vector (plate normal parallel to it within
		/// tolerance); true when at least one is found.
		/// </summary>
		public static bool GetPerpendicularPlatesToVector(IEnumerable<IPlate> plates, System.Windows.Media.Media3D.Vector3D vector, out List<IPlate> perpendicularPlates, double tolerance)
		{
			perpendicularPlates = plates.Where(p => GeomOperation.IsParallel(p.Plane.NormalVector, vector, tolerance)).ToList();
			return perpendicularPlates.Count > 0;
		}
	}
}
