using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point = CI.Geometry2D.IdaComPoint2D;

namespace SyneLin.DRDesign {
    public static partial class Reinforcement3DHelper
	{
		/// <summary>
		/// Builds one reference line for a range of member blocks and stores it both in drMember
		/// and in alignedPolylinesCache, keyed by the polyline. Returns false for an empty range or
		/// a missing first block.
		/// </summary>
		private static bool TryAddCommonRefLines(DRMember3D member, ref Member1DCommonRefLines drMember,
			IDictionary<IPolyLine2D, IList<int>> alignedPolylinesCache, IList<int> blocksFromRange)
		{
			if (blocksFromRange == null || blocksFromRange.Count() == 0)
			{
				return false;
			}

			// The first block of the range is the reference the other blocks are aligned to, so
			// the order of blocksFromRange matters.
			int childBlockIndex = blocksFromRange.FirstOrDefault();
			IPolyLine2D childBlock = GetMemberBlock(member, childBlockIndex);
			if (childBlock == null)
			{
				return false;
			}

			if (blocksFromRange.Count() == 1)
			{
				// it is valid case  - add the single line 
				alignedPolylinesCache.Add(childBlock, new List<int>() { childBlockIndex });
				drMember.AddRefLine(childBlock, childBlockIndex);

				return true;
			}
			else
			{

				// the range should be merged
				Dictionary<int, IPolyLine2D> dictSegments = new Dictionary<int, IPolyLine2D>();
				dictSegments.Add(childBlockIndex, childBlock);

				// Blocks that cannot be aligned to the first one are left out, so they get no ref
				// line and no cache entry.
				foreach (int nextBlockIndex in blocksFromRange.Skip(1))
				{
					IPolyLine2D alignedNextBlockPolyLine =
						GetAlignedMemberBlock(member, childBlock, nextBlockIndex);
					if (alignedNextBlockPolyLine != null)
					{
						dictSegments.Add(nextBlockIndex, alignedNextBlockPolyLine);
					}
				}

				// no other block could be aligned to the first one
				if (dictSegments.Count == 1)
				{
					IPolyLine2D singlePolyLine = dictSegments.Values.FirstOrDefault();

					// cache the single polyline
					alignedPolylinesCache[singlePolyLine] = new List<int>() { dictSegments.Keys.FirstOrDefault() };

					KeyValuePair<int, IPolyLine2D> first = dictSegments.FirstOrDefault();
					drMember.AddRefLine(first.Value, first.Key);
					return true;
				}
				else
				{
					IPolyLine2D mergedPolyLine;
					// Merges the first block with every block that could be aligned to it, using a
					// 1e-6 tolerance. When the merge fails, the blocks are split into parallel
					// lines instead.
					if (Member3DHelper.TryMerge3DLines(dictSegments.Values, 1e-6, false, out mergedPolyLine))
					{
						// cache all polylines
						List<int> blockIndexes = new List<int>();
						blockIndexes.AddRange(dictSegments.Keys);
						alignedPolylinesCache[mergedPolyLine] = blockIndexes;
						drMember.AddRefLine(mergedPolyLine, blockIndexes);
						return true;
					}
					else
					{
						// validation the options
						var ambiguousSolutions = Member3DHelper.DecomposeToParallelPolyLines(
							dictSegments.Values, 1e-6);
						if (ambiguousSolutions != null && ambiguousSolutions.Any())
						{
							foreach (IPolyLine2D parallelLine in ambiguousSolutions)
							{
								// try to combine
								List<int> bars = new List<int>();
								foreach (var item in dictSegments)
								{
									// the block belongs to the parallel line when its start or end point lies on it
									if (!Member3DHelper.IsEqual(
											Member3DHelper.GetDistance(parallelLine,
												(System.Windows.Point)item.Value.StartPoint, 1e-5), 0d, 1e-3) &&
										!Member3DHelper.IsEqual(
											Member3DHelper.GetDistance(parallelLine,
												(System.Windows.Point)item.Value.Segments.LastOrDefault().EndPoint, 1e-5), 0d, 1e-3))
									{
										continue;
									}

									// A block can be listed under more than one parallel line when
									// its ends lie on several of them.
									bars.Add(item.Key);
								}

								if (bars.Count > 0)
								{
									List<int> mergedBlockIndexes = new List<int>();
									mergedBlockIndexes.AddRange(bars);
									alignedPolylinesCache[parallelLine] = mergedBlockIndexes;
									drMember.AddRefLine(parallelLine, mergedBlockIndexes);
								}
							}

							// Returns true even when no block lies on any parallel line, so no ref
							// line may have been added.
							return true;
						}
					}
				}
			}

			// Reached only when the blocks could neither be merged nor split into parallel lines.
			return false;
		}

       
        /// <summary>
        /// Returns the index of the first cached polyline that equals the target. If none is equal,
        /// returns the first one that overlaps it, otherwise -1. Equality is checked across the
        /// whole list before any overlap test, so an exact match always beats an earlier
        /// overlapping one.
        /// </summary>
        internal static int FindPolyLineIndex(IList<IPolyLine2D> polylinesFromCache, IPolyLine2D targetPolyline)
		{
			if (polylinesFromCache == null || polylinesFromCache.Count == 0 || targetPolyline == null)
			{
				return -1;
			}
			else if(polylinesFromCache.Count == 1 &&
				Member3DHelper.IsSamePolyLine(Member3DHelper.ToPolyLine2D(polylinesFromCache[0]), targetPolyline, 1e-6))
			{
                // A single cached line that equals the target is returned directly.
                return 0;
			}

			// tests is the polyline is the same 
			for(int i=0; i<  polylinesFromCache.Count; i++)
			{
				if (Member3DHelper.IsSamePolyLine(Member3DHelper.ToPolyLine2D(polylinesFromCache[i]), targetPolyline, 1e-6))
				{
					return i;
				}
			}

            // tests the overlap 
            for (int j = 0; j < polylinesFromCache.Count; j++)
            {
                if (Member3DHelper.PolylinesOverlap(Member3DHelper.ToPolyLine2D(polylinesFromCache[j]), targetPolyline))
                {
                    return j;
                }
            }

            return -1;
		}

		/// <summary>
		/// Orders the block indices of a reference line by their projection onto the direction of the line
		/// </summary>
		/// <param name="member">General member</param>
		/// <param name="refLine">Reference line with the indices of its blocks</param>
		/// <returns>Ordered block indices, null if the line has a single block or a block is invalid</returns>
		private static IList<int> GetSortedLineIndices(DRMember3D member, KeyValuePair<IPolyLine2D, IList<int>> refLine)
		{
			// A null block list passes to the loop only when it is empty. It then returns an empty
			// list, not null.
			if (refLine.Key == null || refLine.Key.Segments.Count == 0 ||
				refLine.Value == null || refLine.Value.Count == 1)
			{
				return null;
			}

			// direction from the first to the last point of the reference line
			Point firstPoint = refLine.Key.StartPoint;
			// The direction is the chord from the start to the end point, so for a curved or bent
			// line the ordering follows that chord only.
			Point endPoint = refLine.Key.Segments.LastOrDefault().EndPoint;

			Vector direction = new Vector();
			direction.X = endPoint.X - firstPoint.X;
			direction.Y = endPoint.Y - firstPoint.Y;

			Dictionary<int, double> validBlocks = new Dictionary<int, double>();
		
			foreach (var order in refLine.Value)
			{
				IPolyLine2D block = GetMemberBlock(member, order);

				// member has been mergged do not use invalid blocks
				if (block == null || block.Segments.Count == 0)
				{
					return null;
				}

				var projBlockPointFirst = Member3DHelper.GetProjection((System.Windows.Point)firstPoint, direction,
					(System.Windows.Point)block.StartPoint);
				var projBlockPointEnd = Member3DHelper.GetProjection((System.Windows.Point)firstPoint, direction,
					(System.Windows.Point)block.Segments.LastOrDefault().EndPoint);
				// Each block is keyed by the end nearer the line start. For example, ends
				// projecting to 5 and 2 give the key 2, whatever the block's own orientation. The
				// order comes from Dictionary Add, so a repeated block index throws.
				validBlocks.Add(order, Math.Min(projBlockPointFirst, projBlockPointEnd));
			}

			// order the members 
			var orderedByDist = validBlocks.OrderBy(d => d.Value);
			List<int> orderedList = new List<int>();
			

			foreach (var item in orderedByDist)
			{
				orderedList.Add(item.Key);
			}

			return orderedList;
		}

		/// <summary>
		/// Orders the block indices of a common reference line by their projection onto the direction of the line
		/// </summary>
		/// <param name="member">General member</param>
		/// <param name="refLineData">Common reference line with the indices of its blocks</param>
		/// <returns>Ordered block indices, null if the line has a single block or a block is invalid</returns>
		private static IList<int> GetSortedLineIndices(DRMember3D member, CommonRefLineData refLineData)
		{
			// Same rules as the overload taking a key-value pair, applied to CommonRefLineData.
			if (refLineData.PolyLine == null || refLineData.PolyLine.Segments.Count == 0 ||
				refLineData.BlockIndexes == null || refLineData.BlockIndexes.Count == 1)
			{
				return null;
			}

			// direction from the first to the last point of the reference line
			Point firstPoint = refLineData.PolyLine.StartPoint;
			Point endPoint = refLineData.PolyLine.Segments.LastOrDefault().EndPoint;

			Vector direction = new Vector();
			direction.X = endPoint.X - firstPoint.X;
			direction.Y = endPoint.Y - firstPoint.Y;
	
			Dictionary<int, double> validBlocks = new Dictionary<int, double>();

			foreach (var order in refLineData.BlockIndexes)
			{
				IPolyLine2D block = GetMemberBlock(member, order);

				// member has been mergged do not use invalid blocks
				if (block == null || block.Segments.Count == 0)
				{
					return null;
				}

				var projBlockPointFirst = Member3DHelper.GetProjection((System.Windows.Point)firstPoint, direction,
					(System.Windows.Point)block.StartPoint);
				var projBlockPointEnd = Member3DHelper.GetProjection((System.Windows.Point)firstPoint, direction,
					(System.Windows.Point)block.Segments.LastOrDefault().EndPoint);
				// A repeated block index throws here, and each key is the nearer of the block's
				// two projected ends.
				validBlocks.Add(order, Math.Min(projBlockPointFirst, projBlockPointEnd));
			}

			// order the members 
			var orderedByDist = validBlocks.OrderBy(d => d.Value);
			List<int> orderedList = new List<int>();

            
			foreach (var item in orderedByDist)
			{
				orderedList.Add(item.Key);
			}

			return orderedList;
		}


	}
}
