/*
 * Snaps segment ends, compares 3D polylines within a tolerance, and merges touching 2D regions.
 * TryMergeRegions repeatedly takes the first pending region and unions it, after OffsetRegion with
 * factor 9, with each other pending region through ClipperController. A union is kept only when it
 * yields one region without holes, and the absorbed region then leaves the pending list. If
 * several results remain and their areas add up to the area of the inputs' bounding box, that box
 * is returned alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using CI.Mathematics;
using ClipperLib;

namespace SyneLin.DRDesign
{
	public static partial class Member3DHelper
	{
		/// <summary>
		/// When begB lies exactly normal away from endA, it is moved onto the nearer of begA and
		/// endA, and endB is handled likewise. Example: begA (0,0), endA (10,0), normal 2, begB
		/// (10,2). The distance to endA is 2, and the distance to begA is about 10.2, which is not
		/// lesser, so begB becomes endA.
		/// </summary>
		private static void AdjustSegmentEnds(Point begA, Point endA, double normal, ref Point begB, ref Point endB)
		{
			if ((begB - endA).Length.IsEqual(normal, 1E-10))
			{
				begB = ((begB - begA).Length.IsLesser((begB - endA).Length, 1E-06) ? begA : endA);
			}
			else if ((begB - begA).Length.IsEqual(normal, 1E-10))
			{
				begB = ((begB - endA).Length.IsLesser((begB - begA).Length, 1E-06) ? endA : begA);
			}
			if ((endB - begA).Length.IsEqual(normal, 1E-10))
			{
				endB = ((endB - endA).Length.IsLesser((endB - begA).Length, 1E-06) ? endA : begA);
				// Once endB has snapped to a point, the check against endA is skipped.
				return;
			}
			if ((endB - endA).Length.IsEqual(normal, 1E-10))
			{
				endB = ((endB - begA).Length.IsLesser((endB - endA).Length, 1E-06) ? begA : endA);
			}
		}

		internal static bool ArePolyLinesEqual(IPolyLine3D polyLine, IPolyLine3D polyLine1)
		{
			if (polyLine.PointCount != polyLine1.PointCount)
			{
				return false;
			}
			// Counts segments, while PointCount above is compared between the two polylines.
			int pointCount = polyLine.Count();
			for (int i = 0; i < pointCount; i++)
			{
				IPoint3D point3D = polyLine.ElementAt(i).StartPoint;
				IPoint3D point3D2 = polyLine1.ElementAt(i).StartPoint;
				if (!point3D.IsEqual(point3D2, 1E-06))
				{
					return false;
				}
				point3D = polyLine.ElementAt(i).EndPoint;
				point3D2 = polyLine1.ElementAt(i).EndPoint;
				if (!point3D.IsEqual(point3D2, 1E-06))
				{
					return false;
				}
				if (!polyLine.ElementAt(i).Length.IsEqual(polyLine1.ElementAt(i).Length))
				{
					return false;
				}
				// Whether the intermediate point is compared depends on the segment type of the
				// first polyline.
				if (polyLine.ElementAt(i) is IArcSegment3D)
				{
					ArcSegment3D arcSegment3D = polyLine.ElementAt(i) as ArcSegment3D;
					ArcSegment3D arcSegment3D2 = polyLine1.ElementAt(i) as ArcSegment3D;
					point3D = arcSegment3D.IntermedPoint;
					point3D2 = arcSegment3D2.IntermedPoint;
					if (!point3D.IsEqual(point3D2, 1E-06))
					{
						return false;
					}
				}
			}
			return true;
		}

		public static IList<IRegion2D> TryMergeRegions(IList<IRegion2D> regions)
		{
			if (regions.Count == 1)
			{
				// A single region comes back as a new list without being offset or translated.
				return regions.ToList<IRegion2D>();
			}
			List<IRegion2D> list = new List<IRegion2D>();
			List<IRegion2D> toMerge = regions.ToList<IRegion2D>();
			while (toMerge.Count > 0)
			{
				IRegion2D region = toMerge.FirstOrDefault<IRegion2D>();
				// Snapshot of the remaining candidates, so removing absorbed regions from toMerge
				// does not disturb the foreach.
				List<IRegion2D> list2 = toMerge.ToList<IRegion2D>();
				bool flag = list2.Remove(region);
				bool removed = toMerge.Remove(region);
				ClipperController clipperController = new ClipperController(5.0, 1E+07, true);
				clipperController.SubjectFillType = PolyFillType.pftNonZero;
				clipperController.ClipFillType = PolyFillType.pftNonZero;
				ClipperController self = clipperController;
				foreach (IRegion2D is2 in list2)
				{
					// The current region, possibly already a union, is offset again for each
					// candidate.
					IRegion2D region2D = Member3DHelper.OffsetRegion(region, 9);
					IRegion2D region2D2 = Member3DHelper.OffsetRegion(is2, 9);
					self.Union(region2D.AsClipperPolygons(), region2D2);
					if (!self.Holes.Any<IRegion2D>())
					{
						IEnumerable<IRegion2D> tree = self.Tree;
						if (tree != null && tree.Count<IRegion2D>() == 1)
						{
							region = tree.ToList<IRegion2D>().FirstOrDefault<IRegion2D>();
							removed = toMerge.Remove(is2);
						}
					}
					self.Dispose();
				}
				// Added whether or not anything was absorbed, so unmergeable regions pass through
				// as they are.
				list.Add(region);
			}
			foreach (IRegion2D region3 in list)
			{
				region3.TranslateToObjectCs(region3.Outline.StartPoint);
			}
			if (list.Count > 1)
			{
				IRegion2D bbox = RegionHelper.CreateBBox(regions.ToList<IRegion2D>(), true);
				if (bbox != null)
				{
					Region2DCharacteristics region2DCharacteristics = new Region2DCharacteristics();
					double num = 0.0;
					foreach (IRegion2D region2 in list)
					{
						Characteristics characteristics = region2DCharacteristics.GetCharacteristics(region2);
						num += characteristics.Area;
					}
					Characteristics characteristics2 = region2DCharacteristics.GetCharacteristics(bbox);
					// Equal areas mean the merged pieces fill the box exactly.
					if (characteristics2.Area.IsEqual(num, 1E-06))
					{
						List<IRegion2D> list3 = new List<IRegion2D>();
						list3.Add(bbox);
						return list3;
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Builds a new region from the offset outline and adds each opening, offset by the same
		/// factor, as a closed polyline.
		/// </summary>
		private static IRegion2D OffsetRegion(IRegion2D region2D, int factor)
		{
			Region2D region2D2 = Region2DFactory.CreateRegion2D(Member3DHelper.OffsetPolyLine(region2D.Outline, factor));
			using (IEnumerator<IPolyLine2D> enumerator = region2D.Openings.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IPolyLine2D polyLine = enumerator.Current;
					region2D2.AddClosedPolyLine(Member3DHelper.OffsetPolyLine(polyLine, factor));
				}
			}
			return region2D2;
		}
	}
}
