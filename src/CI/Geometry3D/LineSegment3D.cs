using System;

namespace CI.Geometry3D
{
	/// <summary>A straight segment in 3D.</summary>
	[Serializable]
	public class LineSegment3D : ILineSegment3D
	{
		public LineSegment3D()
		{
		}

		public LineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D EndPoint { get; set; }
	}
}
