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

		public void SetVertex(int index, Point point) => this[index] = point;

		/// <summary>Repeats the first vertex at the end unless the polygon already ends there.</summary>
		public void Close()
		{
			if (Count > 0 && this[Count - 1] != this[0])
			{
				Add(this[0]);
			}
		}

		/// <summary>True when the vertices run clockwise (negative signed area, Y up).</summary>
		public bool IsClockwise()
		{
			double twiceArea = 0;
			for (int i = 0; i < Count; i++)
			{
				Point a = this[i], b = this[(i + 1) % Count];
				twiceArea += a.X * b.Y - b.X * a.Y;
			}

			return twiceArea < 0;
		}

		public double Area()
		{
			double twiceArea = 0;
			for (int i = 0; i < Count; i++)
			{
				Point a = this[i], b = this[(i + 1) % Count];
				twiceArea += a.X * b.Y - b.X * a.Y;
			}

			return twiceArea / 2;
		}

		/// <summary>Sets <paramref name="characteristics"/> to the area and centroid of the polygon.</summary>
		public void GetCharacteristics(ref CI.Geometry2D.Characteristics.Characteristics characteristics)
		{
			characteristics = new Region2DCharacteristics().GetCharacteristics(new Region2D(new PolyLine2D(this)));
		}

		public Rect BoundingBox => GetBBox();

		/// <summary>The box holding the vertices.</summary>
		public Rect GetBBox()
		{
			var rect = Rect.Empty;
			// Mono's Rect.Union on Rect.Empty gives NaN sizes, so the box starts at the first vertex.
			ForEach(p => rect = rect.IsEmpty ? new Rect(p, p) : Rect.Union(rect, p));
			return rect;
		}
	}
}
