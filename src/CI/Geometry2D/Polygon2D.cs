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

		/// <summary>The vertex at <paramref name="index"/> transformed by <paramref name="transform"/>.</summary>
		public Point GetPoint(int index, System.Windows.Media.Matrix transform) => transform.Transform(this[index]);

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

		/// <summary>
		/// The closed polyline through the vertices, with each run of at least three equal chords (lengths within 0.1 %) that
		/// turn by equal non-zero angles (within 0.001 rad, at most 45 degrees each) taken as one circular arc through the
		/// run's middle vertex (an arc stops short of coming back to where it starts); the other edges stay straight.
		/// </summary>
		public void ConvertToPolyLineWithArc(out IPolyLine2D polyline)
		{
			var points = new List<Point>(this);
			if (points.Count > 1 && points[points.Count - 1] == points[0])
			{
				points.RemoveAt(points.Count - 1);
			}

			var result = new PolyLine2D();
			polyline = result;
			if (points.Count == 0)
			{
				return;
			}

			points.Add(points[0]);
			result.StartPoint = points[0];
			int start = 0;
			while (start < points.Count - 1)
			{
				int end = start + 1;
				double chord = (points[end] - points[start]).Length;
				double turn = double.NaN;
				while (end + 1 < points.Count && chord > 0 && points[end + 1] != points[start])
				{
					double nextChord = (points[end + 1] - points[end]).Length;
					Vector a = points[end] - points[end - 1], b = points[end + 1] - points[end];
					double angle = System.Math.Atan2(Vector.CrossProduct(a, b), a * b);
					bool sameChord = System.Math.Abs(nextChord - chord) <= 1e-3 * chord;
					bool sameTurn = System.Math.Abs(angle) > 1e-6 && System.Math.Abs(angle) <= System.Math.PI / 4 && (double.IsNaN(turn) || System.Math.Abs(angle - turn) <= 1e-3);
					if (!sameChord || !sameTurn)
					{
						break;
					}

					turn = angle;
					end++;
				}

				if (end - start >= 3)
				{
					result.Segments.Add(new CircularArcSegment2D(points[end], points[(start + end) / 2]));
					start = end;
				}
				else
				{
					result.Segments.Add(new LineSegment2D(points[start + 1]));
					start++;
				}
			}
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
