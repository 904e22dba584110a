using System;

namespace CI.Geometry3D
{
	/// <summary>A straight segment in 3D.</summary>
	[Serializable]
	public class LineSegment3D : Segment3D, ILineSegment3D
	{
		public LineSegment3D()
		{
		}

		public LineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
			: base(startPoint, endPoint)
		{
		}

		public IPoint3D End { get => EndPoint; set => EndPoint = value; }

		/// <summary>The infinite line through the start point towards the end point.</summary>
		public StraightLine AsStraightLine() => new Line3D(StartPoint.ToMediaPoint(), EndPoint.ToMediaPoint()).ToStraightLine();
	}
}
