using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>Divides a polyline into tiles: points along each segment at most <see cref="LengthOfTile"/> apart.</summary>
	public class PolyLine3DDiscretizator
	{
		/// <summary>Greatest length of a tile.</summary>
		public double LengthOfTile { get; set; } = double.MaxValue;

		/// <summary>Least number of tiles of a straight segment.</summary>
		public int NumberOfTiles { get; set; } = 1;

		/// <summary>Least number of tiles of an arc.</summary>
		public int NumberOfTilesArc { get; set; } = 1;

		/// <summary>
		/// Fills <paramref name="points"/> with the start of each tile and the end of the last segment; <paramref name="segmentIndexes"/>
		/// gets for each point the index of the segment it starts (the end point: the last segment).
		/// </summary>
		public void Discretize(IPolyLine3D polyline, ref IPolygon3D points, IList<int> segmentIndexes)
		{
			for (int i = 0; i < polyline.Segments.Count; i++)
			{
				ISegment3D segment = polyline.Segments[i];
				int tiles = System.Math.Max(segment is IArcSegment3D ? NumberOfTilesArc : NumberOfTiles, 1);
				double length = segment.GetLength();
				if (LengthOfTile > 0 && length / LengthOfTile > tiles)
				{
					tiles = (int)System.Math.Ceiling(length / LengthOfTile);
				}

				for (int j = 0; j < tiles; j++)
				{
					points.Add(GeomOperation.GetPointOnSegment(segment, (double)j / tiles).ToMediaPoint());
					segmentIndexes.Add(i);
				}
			}

			if (polyline.Segments.Count > 0)
			{
				points.Add(polyline.Segments[polyline.Segments.Count - 1].EndPoint.ToMediaPoint());
				segmentIndexes.Add(polyline.Segments.Count - 1);
			}
		}
	}
}
