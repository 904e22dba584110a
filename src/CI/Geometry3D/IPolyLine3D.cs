using System.Collections.Generic;
using CI.Geometry2D;

namespace CI.Geometry3D
{
	/// <summary>A chain of 3D segments, each starting where the previous one ends.</summary>
	public interface IPolyLine3D : IEnumerable<ISegment3D>
	{
		IList<ISegment3D> Segments { get; }

		int Count { get; }

		ISegment3D this[int index] { get; }

		void Add(ISegment3D segment);

		/// <summary>True when the polyline ends where it starts.</summary>
		bool IsClosed { get; }

		void Clear();

		/// <summary>Adds a straight segment from the end of the last segment to the start of the first unless the polyline is closed.</summary>
		void Close();

		/// <summary>Index of the segment after <paramref name="index"/>: the first one after the last on a closed polyline, otherwise -1 past the end.</summary>
		int GetNextSegmentIndex(int index);

		/// <summary>Index of the segment before <paramref name="index"/>: the last one before the first on a closed polyline, otherwise -1.</summary>
		int GetPreviousSegmentIndex(int index);

		/// <summary>Where <paramref name="point"/>, lying on the segment at <paramref name="segmentIndex"/>, is along the polyline as a share (0 start, 1 end) of its length; false when it is not on that segment.</summary>
		bool GetPositionOfPoint(int segmentIndex, IPoint3D point, out double relativePosition);

		/// <summary>A copy of the polyline moved by <paramref name="translation"/>.</summary>
		IPolyLine3D GetTranslatedGeometry(Vector3D translation);

		/// <summary>The vertices in the XY plane of <paramref name="lcs"/>, with points along each arc at most <paramref name="maxAngle"/> degrees apart.</summary>
		IPolygon2D ToPolygon2D(IMatrix44 lcs, double maxAngle);
	}
}
