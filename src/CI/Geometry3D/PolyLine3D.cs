using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;

namespace CI.Geometry3D
{
	/// <summary>A chain of 3D segments, each starting where the previous one ends.</summary>
	[Serializable]
	public class PolyLine3D : IPolyLine3D
	{
		private readonly List<ISegment3D> segments = new List<ISegment3D>();

		/// <summary>The start point given to <see cref="AddSegmentLinePL"/> before the first segment.</summary>
		private IPoint3D firstPoint;

		public PolyLine3D()
		{
		}

		public PolyLine3D(IEnumerable<ISegment3D> segments)
		{
			this.segments.AddRange(segments);
		}

		public IList<ISegment3D> Segments => segments;

		public int Count => segments.Count;

		public ISegment3D this[int index] => segments[index];

		public void Add(ISegment3D segment)
		{
			segments.Add(segment);
		}

		/// <summary>
		/// Adds a straight segment from the end of the last segment to <paramref name="point"/>; on a polyline with no segment,
		/// the first point given is where it starts and the second ends the first segment.
		/// </summary>
		public void AddSegmentLinePL(IPoint3D point)
		{
			if (segments.Count == 0 && firstPoint == null)
			{
				firstPoint = point;
				return;
			}

			segments.Add(new LineSegment3D(segments.Count > 0 ? segments[segments.Count - 1].EndPoint : firstPoint, point));
		}

		/// <summary>True when the polyline ends where it starts.</summary>
		public bool IsClosed => segments.Count > 0 && segments[0].StartPoint.IsEqual(segments[segments.Count - 1].EndPoint, 1e-9);

		public void Clear()
		{
			segments.Clear();
			firstPoint = null;
		}

		/// <summary>Adds a straight segment from the end of the last segment to the start of the first unless the polyline is closed.</summary>
		public void Close()
		{
			if (segments.Count > 0 && !IsClosed)
			{
				segments.Add(new LineSegment3D(segments[segments.Count - 1].EndPoint, segments[0].StartPoint));
			}
		}

		/// <summary>Index of the segment after <paramref name="index"/>: the first one after the last on a closed polyline, otherwise -1 past the end.</summary>
		public int GetNextSegmentIndex(int index) => index + 1 < Count ? index + 1 : IsClosed ? 0 : -1;

		/// <summary>Index of the segment before <paramref name="index"/>: the last one before the first on a closed polyline, otherwise -1.</summary>
		public int GetPreviousSegmentIndex(int index) => index > 0 ? index - 1 : IsClosed ? Count - 1 : -1;

		/// <summary>Where <paramref name="point"/>, lying on the segment at <paramref name="segmentIndex"/>, is along the polyline as a share (0 start, 1 end) of its length; false when it is not on that segment.</summary>
		public bool GetPositionOfPoint(int segmentIndex, IPoint3D point, out double relativePosition)
		{
			relativePosition = 0;
			double total = this.GetLength();
			if (total <= 0 || !GeomOperation.GetRelativePosition(segments[segmentIndex], point, out double onSegment, 1e-9, 1e-9, false))
			{
				return false;
			}

			relativePosition = (segments.Take(segmentIndex).Sum(s => s.GetLength()) + onSegment * segments[segmentIndex].GetLength()) / total;
			return true;
		}

		/// <summary>A copy of the polyline moved by <paramref name="translation"/>.</summary>
		public IPolyLine3D GetTranslatedGeometry(Vector3D translation)
		{
			var result = new PolyLine3D(segments.Select(s => s.CloneSegment()));
			result.Translate(translation);
			return result;
		}

		/// <summary>The vertices in the XY plane of <paramref name="lcs"/>, with points along each arc at most <paramref name="maxAngle"/> degrees apart.</summary>
		public IPolygon2D ToPolygon2D(IMatrix44 lcs, double maxAngle)
		{
			var points = new List<IPoint3D>();
			GeomOperation.ConvertPolylineToPointList(this, points, true, maxAngle);
			return new Polygon2D(points.Select(p => lcs.TransformToLCS(p)).Select(p => new System.Windows.Point(p.X, p.Y)));
		}

		public IEnumerator<ISegment3D> GetEnumerator() => segments.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => segments.GetEnumerator();
	}
}
