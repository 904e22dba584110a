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

		/// <summary>A copy of the arc; with <paramref name="copyPoints"/> its three points are copies too, otherwise it shares them.</summary>
		public override ISegment3D CloneSegment(bool copyPoints = true)
		{
			var clone = (ArcSegment3D)base.CloneSegment(copyPoints);
			if (copyPoints)
			{
				clone.IntermedPoint = new Point3D(IntermedPoint);
			}

			return clone;
		}
	}
}
