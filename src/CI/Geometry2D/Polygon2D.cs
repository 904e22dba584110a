using System;
using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A 2D polygon given by its vertices.</summary>
	[Serializable]
	public class Polygon2D : List<Point>, IPolygon2D
	{
		public Polygon2D()
		{
		}

		public Polygon2D(int capacity)
			: base(capacity)
		{
		}

		public Polygon2D(IEnumerable<Point> points)
			: base(points)
		{
		}

		/// <summary>The box holding the vertices.</summary>
		public Rect GetBBox()
		{
			var rect = Rect.Empty;
			ForEach(p => rect.Union(p));
			return rect;
		}
	}
}
