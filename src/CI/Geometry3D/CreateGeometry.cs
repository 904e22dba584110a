using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>
	/// Copies and moves of 3D geometry.
	/// </summary>
	public static class CreateGeometry
	{
		/// <summary>
		/// A copy of <paramref name="polyline"/> with its own segments and points, so moving the copy
		/// leaves the source as it is. A null line gives an empty copy.
		/// </summary>
		public static PolyLine3D TranslatePolyLine(IPolyLine3D polyline)
		{
			var result = new PolyLine3D();
			if (polyline == null)
			{
				return result;
			}

			foreach (ISegment3D s in polyline.Segments)
			{
				result.Add(s is IArcSegment3D arc
					? new ArcSegment3D(new Point3D(arc.StartPoint), new Point3D(arc.IntermedPoint), new Point3D(arc.EndPoint))
					: new LineSegment3D(new Point3D(s.StartPoint), new Point3D(s.EndPoint)));
			}

			return result;
		}

		/// <summary>
		/// Moves <paramref name="point"/> by <paramref name="shift"/> in place.
		/// </summary>
		public static void Translate(IPoint3D point, ref WM.Vector3D shift)
		{
			point.X += shift.X;
			point.Y += shift.Y;
			point.Z += shift.Z;
		}
	}
}
