using System;

namespace CI.Geometry3D
{
	/// <summary>A segment of a 3D polyline given by its end points; the base of the line and arc segments.</summary>
	[Serializable]
	public class Segment3D : ISegment3D
	{
		public Segment3D()
		{
		}

		public Segment3D(IPoint3D startPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D EndPoint { get; set; }
	}
}
