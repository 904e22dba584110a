using System;

namespace CI.Geometry3D
{
	/// <summary>A circular arc in 3D given by its start, a point on the arc and its end.</summary>
	[Serializable]
	public class ArcSegment3D : Segment3D, IArcSegment3D
	{
		public ArcSegment3D()
		{
		}

		public ArcSegment3D(IPoint3D startPoint, IPoint3D intermedPoint, IPoint3D endPoint)
			: base(startPoint, endPoint)
		{
			IntermedPoint = intermedPoint;
		}

		public IPoint3D IntermedPoint { get; set; }
	}
}
