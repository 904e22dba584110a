using System;

namespace CI.Geometry3D
{
	/// <summary>A circular arc in 3D given by its start, a point on the arc and its end.</summary>
	[Serializable]
	public class ArcSegment3D : IArcSegment3D
	{
		public ArcSegment3D()
		{
		}

		public ArcSegment3D(IPoint3D startPoint, IPoint3D intermedPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			IntermedPoint = intermedPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D IntermedPoint { get; set; }

		public IPoint3D EndPoint { get; set; }
	}
}
