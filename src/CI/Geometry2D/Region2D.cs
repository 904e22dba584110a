using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
	/// <summary>A 2D region: a closed outline and closed openings.</summary>
	[Serializable]
	public class Region2D : IRegion2D, ICloneable
	{
		private readonly List<IPolyLine2D> openings = new List<IPolyLine2D>();

		public Region2D()
		{
		}

		public Region2D(IPolyLine2D outline)
		{
			Outline = outline;
		}

		public Region2D(IPolyLine2D outline, IEnumerable<IPolyLine2D> openings)
		{
			Outline = outline;
			this.openings.AddRange(openings);
		}

		public virtual IPolyLine2D Outline { get; set; }

		public virtual IList<IPolyLine2D> Openings => openings;

		public double ArcDiscrAngle { get; set; }

		public double Area => System.Math.Abs(Outline.Area) - openings.Sum(o => System.Math.Abs(o.Area));

		public IRegion2D Clone() => new Region2D(Outline?.Clone(), openings.Select(o => o.Clone())) { ArcDiscrAngle = ArcDiscrAngle };

		object ICloneable.Clone() => Clone();

		/// <summary>The vertices of the outline: its start point, then the end of each segment but the closing one.</summary>
		public IList<IdaComPoint2D> Points()
		{
			var points = new List<IdaComPoint2D> { Outline.StartPoint };
			points.AddRange(Outline.Segments.Select(s => (IdaComPoint2D)s.EndPoint));
			if (points.Count > 1 && Outline.StartPoint.IsEqual(points[points.Count - 1], 1e-12))
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}

		/// <summary>The vertices of the outline less those lying within <paramref name="tolerance"/> of the line through their neighbours.</summary>
		public IList<IdaComPoint2D> SimplifyOutline(double tolerance)
		{
			var points = Points().ToList();
			for (int i = 0; points.Count > 3 && i < points.Count;)
			{
				System.Windows.Point prev = points[(i + points.Count - 1) % points.Count], cur = points[i], next = points[(i + 1) % points.Count];
				System.Windows.Vector d = next - prev;
				if (d.Length > 0 && System.Math.Abs(System.Windows.Vector.CrossProduct(d, cur - prev)) / d.Length <= tolerance)
				{
					points.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}

			return points;
		}
	}
}
