using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Compare two plates based on point position
	/// </summary>
	internal sealed class PlatePointDistanceComparer : IComparer<IPlate>
	{
		private Point3D origin;

		public PlatePointDistanceComparer(ref Point3D origin)
		{
			this.origin = origin;
		}

		/// <summary>
		/// Plates farther from origin sort first; equal distances return 0.
		/// </summary>
		public int Compare(IPlate x, IPlate y)
		{
			double vectord = CI.Geometry3D.Plane3DExtensions.GetPointDistance((CI.Geometry3D.Plane3D)x.CenterPlane, ref origin);
			double vectord1 = CI.Geometry3D.Plane3DExtensions.GetPointDistance((CI.Geometry3D.Plane3D)y.CenterPlane, ref origin);
			vectord = System.Math.Abs(vectord);
			vectord1 = System.Math.Abs(vectord1);
			if (vectord > vectord1)
			{
				return -1;
			}
			return vectord < vectord1 ? 1 : 0;
		}
	}
}
