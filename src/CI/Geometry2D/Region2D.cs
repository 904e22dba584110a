using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
	/// <summary>A 2D region: a closed outline and closed openings.</summary>
	[Serializable]
	public class Region2D : IRegion2D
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
	}
}
