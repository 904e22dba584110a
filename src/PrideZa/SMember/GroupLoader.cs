using CI.Geometry3D;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// Point copy utilities
	/// </summary>
	internal static class GroupLoader
	{
		#region model functions

		/// <summary>
		/// Creates a copy of the given point, keeping its name
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		internal static IPoint3D CopyPoint(IPoint3D point)
		{
			if (point is ICopyable copyable)
			{
				var copy = copyable.ReferenceCopy() as IPoint3D;
				// Only ElementBase copies can carry a name and view data; other copyable points
				// are returned as copied.
				if (copy is ElementBase elementBase)
				{
					elementBase.Name = (point as ElementBase).Name;
					elementBase.RegisterViewData();
				}

				return copy;
			}

			// Non-copyable points lose everything but their coordinates.
			return new Point3D(point.X, point.Y, point.Z);
		}

		#endregion

	}
}
