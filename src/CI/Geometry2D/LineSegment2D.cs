using System;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A straight segment of a 2D polyline, ending at <see cref="EndPoint"/>.</summary>
	[Serializable]
	public class LineSegment2D : ISegment2D
	{
		public LineSegment2D()
		{
		}

		public LineSegment2D(Point endPoint)
		{
			EndPoint = endPoint;
		}

		public Point EndPoint { get; set; }

		/// <summary>X of <see cref="EndPoint"/>.</summary>
		public double EndX => EndPoint.X;

		/// <summary>Y of <see cref="EndPoint"/>.</summary>
		public double EndY => EndPoint.Y;

		public double GetLength(ref Point startPoint) => (EndPoint - startPoint).Length;

		public Vector GetTangent(ref Point startPoint, double relativePosition)
		{
			Vector v = EndPoint - startPoint;
			v.Normalize();
			return v;
		}

		public Point GetPointOnSegment(ref Point startPoint, double relativePosition) => startPoint + (EndPoint - startPoint) * relativePosition;

		public ISegment2D Clone() => new LineSegment2D(EndPoint);
	}
}
