using System;
using System.Collections;
using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A chain of 3D segments, each starting where the previous one ends.</summary>
	[Serializable]
	public class PolyLine3D : IPolyLine3D
	{
		private readonly List<ISegment3D> segments = new List<ISegment3D>();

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

		/// <summary>True when the polyline ends where it starts.</summary>
		public bool IsClosed => segments.Count > 0 && segments[0].StartPoint.IsEqual(segments[segments.Count - 1].EndPoint, 1e-9);

		public void Clear() => segments.Clear();

		public IEnumerator<ISegment3D> GetEnumerator() => segments.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => segments.GetEnumerator();
	}
}
