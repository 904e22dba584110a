using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Divides a circular arc into equal pieces no longer than <see cref="MaxLength"/> and turning by no
	/// more than <see cref="MaxAngle"/> degrees each.
	/// </summary>
	public class CircArc2DDiscretizator
	{
		/// <summary>Greatest angle [degrees] one piece may turn by; 0 or less: no limit.</summary>
		public double MaxAngle { get; set; }

		/// <summary>Greatest length of one piece; 0 or less: no limit.</summary>
		public double MaxLength { get; set; }

		/// <summary>
		/// Adds to <paramref name="points"/> the end point of every piece of the arc starting at
		/// <paramref name="startPoint"/>, in order along the arc; the last one is the arc's end point.
		/// </summary>
		public void Discretize(Point startPoint, CircularArcSegment2D arc, Polygon2D points)
		{
			int pieces = 1;
			double angle = arc.GetAngle(ref startPoint);
			if (MaxAngle > 0 && angle / MaxAngle > pieces)
			{
				pieces = (int)System.Math.Ceiling(angle / MaxAngle);
			}

			double length = arc.GetLength(ref startPoint);
			if (MaxLength > 0 && length / MaxLength > pieces)
			{
				pieces = (int)System.Math.Ceiling(length / MaxLength);
			}

			for (int i = 1; i < pieces; i++)
			{
				points.Add(arc.GetPointOnSegment(ref startPoint, (double)i / pieces));
			}

			points.Add(arc.EndPoint);
		}
	}
}
