/*
 * Works out rebar geometry along a parent element's path. It builds the parent element's polyline,
 * cuts merged rebar point lists into the stretches that fall inside "existing part" patterns,
 * tests path positions against those parts, and maps a flat stirrup index to the pattern that
 * holds it. ExtractExistingPartsFromRebarSingle first turns the parts into absolute distances with
 * ConvertExistingPartsPatternToDistancesAlongPath. It then classifies every point with
 * IsInsidePartPattern. Parent points, their distances along the path and the optional shape points
 * are parallel lists, so they must share one count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CI.ServiceTypes;
using CI.StructuralElements.Model;



namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{

		/// <summary>
		/// Returns null for a null input and for any parent type other than the two handled here.
		/// </summary>
		private static IPolyLine3D GetParentElementGeometry(IRebarParentElementBase rebarParentElement)
		{

			if (rebarParentElement == null)
			{
				return null;
			}

			// The span parent type is tested before RebarParentElementDesignMember, so an object
			// matching both takes this branch.
			SpanRebarParentElementDesignMember spanParenElement = rebarParentElement as SpanRebarParentElementDesignMember;
			if (spanParenElement != null)
			{
				IMember1D member = spanParenElement.Member;
				// Picks the first span element from AllSpanElements(member, true) whose Member1D
				// is the parent's own member, and uses only that span's geometry.
				ISpanElement span = (spanParenElement.Document as AdapterDocument).AllSpanElements(member, true).FirstOrDefault((ISpanElement spanElement) =>
				{
					return spanElement.Member1D == spanParenElement.Member;
				});

				List<ISegment3D> spanElementGeometry = new List<ISegment3D>();
				spanElementGeometry.AddRange(span.GetGeometries());
				return new PolyLine3D(spanElementGeometry);
			}

			RebarParentElementDesignMember parentElement = rebarParentElement as RebarParentElementDesignMember;
			if (parentElement != null)
			{
				PolyLine3D result = new PolyLine3D();
				// Segments are appended member by member in GetModelItemsSorted order, so the
				// polyline follows that sort. Each item is cast to IMember1D, and any other item
				// type throws InvalidCastException.
				using (IEnumerator<IModelItem> enumerator = parentElement.GetItems().GetModelItemsSorted().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						using (IEnumerator<ISegment3D> enumerator2 = ((IMember1D)enumerator.Current).Geometry.GetGeometries().GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								ISegment3D item = enumerator2.Current;
								result.Add(item);
							}
						}
					}
				}
				return result;
			}

			return null;
		}

		/// <summary>
		/// Splits one rebar's merged points into a separate list for each part pattern. Each list
		/// holds only the points whose distance along the path lies inside that part, plus
		/// interpolated points where the path crosses a part boundary.
		/// </summary>
		static internal void ExtractExistingPartsFromRebarSingle(List<IRebarPoint3D> rebarShapeGeometryPointsMerged, 
			List<IRebarPoint3D> rebarParentElementGeometryPointsMerged, List<double> rebarParentElementGeometryPointsMergedDistancesAlongPath,
			IList<IRebarPatternBase> existingPartsPattern, double pathLength, 
			out List<List<IRebarPoint3D>> rebarShapeGeometryPointsMergedOut, 
			out List<List<IRebarPoint3D>> rebarParentElementGeometryPointsMergedOut, 
			out List<List<double>> rebarParentElementGeometryPointsMergedDistancesAlongPathOut)
		{
			// The shape output stays null only when no shape points were given; the other two
			// outputs are always non-null lists, so the early returns below leave them empty.
			rebarShapeGeometryPointsMergedOut = null;

			rebarParentElementGeometryPointsMergedOut = new List<List<IRebarPoint3D>>();
			rebarParentElementGeometryPointsMergedDistancesAlongPathOut = new List<List<double>>();

			if (rebarShapeGeometryPointsMerged != null)
			{
				rebarShapeGeometryPointsMergedOut = new List<List<IRebarPoint3D>>();
			}

			if (rebarParentElementGeometryPointsMerged == null || rebarParentElementGeometryPointsMerged.Count <= 0)
			{
				return;
			}

			if (rebarParentElementGeometryPointsMergedDistancesAlongPath == null || rebarParentElementGeometryPointsMergedDistancesAlongPath.Count <= 0)
			{
				return;
			}
			else if (rebarParentElementGeometryPointsMerged.Count != rebarParentElementGeometryPointsMergedDistancesAlongPath.Count)
			{
				// The distances must pair one-to-one with the parent points; a count mismatch
				// aborts with OperationCanceledException.
				throw new OperationCanceledException();
			}

			if (rebarShapeGeometryPointsMerged != null)
			{
				if (rebarParentElementGeometryPointsMerged.Count != rebarShapeGeometryPointsMerged.Count)
				{
					throw new OperationCanceledException();
				}
			}

			// With no pattern the whole rebar is one part, and the input list objects themselves
			// become the single entry of each output.
			if (existingPartsPattern == null)
			{
				if (rebarShapeGeometryPointsMerged != null)
				{
					rebarShapeGeometryPointsMergedOut.Add(rebarShapeGeometryPointsMerged);
				}
				rebarParentElementGeometryPointsMergedOut.Add(rebarParentElementGeometryPointsMerged);
				rebarParentElementGeometryPointsMergedDistancesAlongPathOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPath);
				return;
			}

			bool addLast = false;

			IList<IRebarPatternBase> distancesAlongPathPattern = null;
			ConvertExistingPartsPatternToDistancesAlongPath(existingPartsPattern, pathLength, out distancesAlongPathPattern);

			// Null parts are skipped without adding an entry, so an output index can differ from
			// its pattern index when nulls occur.
			for (int i = 0; i < distancesAlongPathPattern.Count; i++)
			{
				IRebarPatternBase partPattern = distancesAlongPathPattern[i];
				if (partPattern == null)
				{
					continue;
				}

				List<IRebarPoint3D> rebarShapeGeometryPointsMergedUpdated = null;
				List<IRebarPoint3D> rebarParentElementGeometryPointsMergedUpdated = new List<IRebarPoint3D>();
				List<double> rebarParentElementDistancesToParentElementApex = new List<double>();
				if (rebarShapeGeometryPointsMerged != null)
				{
					rebarShapeGeometryPointsMergedUpdated = new List<IRebarPoint3D>();
				}
				bool insidePartPatternPrev = false;
				bool insidePartPattern = false;
				for (int j = 0; j < rebarParentElementGeometryPointsMergedDistancesAlongPath.Count; j++)
				{
					insidePartPatternPrev = insidePartPattern;
					// Example: distances 0, 2, 4 with part 1..3. At j=1 the path enters the part,
					// giving a point at 1 and then point 2. At j=2 it leaves, giving a point at 3,
					// so the part's distances are 1, 2, 3.
					insidePartPattern = IsInsidePartPattern(partPattern, rebarParentElementGeometryPointsMergedDistancesAlongPath[j]);

					if (j != 0)
					{
						if (!insidePartPatternPrev && insidePartPattern)
						{
							addLast = true;
						}

						if (addLast || (j != rebarParentElementGeometryPointsMergedDistancesAlongPath.Count - 1 || !insidePartPattern))
						{
							// Crossing between points j-1 and j: insert an interpolated point at
							// the zone boundary, the end when leaving and the start when entering.
							if (insidePartPatternPrev != insidePartPattern)
							{
								// Entering interpolates at the part start, leaving at the part
								// end.
								double positionToCheck = partPattern.PositionStart;
								if (insidePartPatternPrev)
								{
									positionToCheck = partPattern.PositionEnd;
								}
								// If the boundary coincides with point j-1 or point j, that point
								// is itself inside the part and is added as is, so no duplicate
								// interpolated point is made.
								if (!Util.ValueChecker.IsEqual(positionToCheck - rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], 1e-09))
								{
									if (!Util.ValueChecker.IsEqual(positionToCheck - rebarParentElementGeometryPointsMergedDistancesAlongPath[j], 1e-09))
									{
										rebarParentElementGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarParentElementGeometryPointsMerged[j - 1], rebarParentElementGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
										rebarParentElementDistancesToParentElementApex.Add(positionToCheck);
										if (rebarShapeGeometryPointsMerged != null)
										{
											// Shape points are interpolated with the parent
											// distances at the same position, which keeps the
											// shape list index-aligned with the parent list.
											rebarShapeGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarShapeGeometryPointsMerged[j - 1], rebarShapeGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
										}
									}
								}
							}
							else if (!insidePartPatternPrev && !insidePartPattern)
							{
								// Both ends of the segment are outside, yet the whole part can lie
								// between them. For example, segment 0..4 with part 1..3 adds
								// interpolated points at 1 and 3.
								bool startInsideSegment = IsInsidePartPattern(rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], partPattern.PositionStart);
								bool endInsideSegment = IsInsidePartPattern(rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], partPattern.PositionEnd);
								if (startInsideSegment & endInsideSegment)
								{
									double positionToCheck = partPattern.PositionStart;
									rebarParentElementGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarParentElementGeometryPointsMerged[j - 1], rebarParentElementGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
									rebarParentElementDistancesToParentElementApex.Add(positionToCheck);
									if (rebarShapeGeometryPointsMerged != null)
									{
										rebarShapeGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarShapeGeometryPointsMerged[j - 1], rebarShapeGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
									}
									positionToCheck = partPattern.PositionEnd;
									rebarParentElementGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarParentElementGeometryPointsMerged[j - 1], rebarParentElementGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
									rebarParentElementDistancesToParentElementApex.Add(positionToCheck);
									if (rebarShapeGeometryPointsMerged != null)
									{
										rebarShapeGeometryPointsMergedUpdated.Add(Util.UniversalHelpers.Interpolate(rebarShapeGeometryPointsMerged[j - 1], rebarShapeGeometryPointsMerged[j], rebarParentElementGeometryPointsMergedDistancesAlongPath[j - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[j], positionToCheck));
									}
								}

							}

						}
					}

					// Inside points are appended after any boundary point of the same segment, so
					// each list stays ordered along the path.
					if (insidePartPattern)
					{
						rebarParentElementGeometryPointsMergedUpdated.Add(rebarParentElementGeometryPointsMerged[j]);
						rebarParentElementDistancesToParentElementApex.Add(rebarParentElementGeometryPointsMergedDistancesAlongPath[j]);
						if (rebarShapeGeometryPointsMerged != null)
						{
							rebarShapeGeometryPointsMergedUpdated.Add(rebarShapeGeometryPointsMerged[j]);
						}
					}
				}
				if (rebarShapeGeometryPointsMerged != null)
				{
					rebarShapeGeometryPointsMergedOut.Add(rebarShapeGeometryPointsMergedUpdated);
				}
				rebarParentElementGeometryPointsMergedOut.Add(rebarParentElementGeometryPointsMergedUpdated);
				rebarParentElementGeometryPointsMergedDistancesAlongPathOut.Add(rebarParentElementDistancesToParentElementApex);
			}
		}


		/// <summary>
		/// Returns null for a null input. Otherwise it returns a new list of equal length with
		/// positions as absolute distances and CutOnStart cleared.
		/// </summary>
		internal static void ConvertExistingPartsPatternToDistancesAlongPath(
			IList<IRebarPatternBase> existingPartsPattern, double pathLength,
			out IList<IRebarPatternBase> existingPartsPatternDistancesAlongPath)
		{
			existingPartsPatternDistancesAlongPath = null;
			if (existingPartsPattern == null)
			{
				return;
			}
			existingPartsPatternDistancesAlongPath = new List<IRebarPatternBase>(existingPartsPattern.Count);
			for (int i = 0; i < existingPartsPattern.Count; i++)
			{
				IRebarPatternBase part = existingPartsPattern[i];
				if (part == null)
				{
					// Nulls are kept in place so indices still match the input parts.
					existingPartsPatternDistancesAlongPath.Add(null);
					continue;
				}
				RebarPatternBase newPart = new RebarPatternBase();
				newPart.CutOnStart = false;
				if (part.IsRelative())
				{
					// Relative positions scale by the path length, e.g. 0.25..0.5 on a path of 8
					// becomes 2..4.
					newPart.PositionStart = pathLength * part.PositionStart;
					newPart.PositionEnd = pathLength * part.PositionEnd;
				}
				else
				{
					newPart.PositionStart = part.PositionStart;
					newPart.PositionEnd =  part.PositionEnd;
				}
				existingPartsPatternDistancesAlongPath.Add(newPart);
			}
		}


		/// <summary>
		/// Determines, if a position is inside a stirrup part pattern.
		/// </summary>
		private static bool IsInsidePartPattern(IRebarPatternBase partPattern, double distancesAlongPath)
		{
			// Compares against the part's own start and end, so distances must already be absolute
			// for relative parts.
			return IsInsidePartPattern(partPattern.PositionStart, partPattern.PositionEnd, distancesAlongPath);
		}


		/// <summary>
		/// Determines, if a position is inside a stirrup part pattern.
		/// </summary>
		private static bool IsInsidePartPattern(double startPosition, double endPosition, double positionToCheck)
		{
			//the position is inside if it is exactly the same as start or end.
			if (Util.ValueChecker.IsEqual(positionToCheck - startPosition, 1e-09))
			{
				// The boundary checks run before the strict comparisons, so a position that
				// Util.ValueChecker.IsEqual matches to start or end counts as inside even when it
				// lies just beyond it.
				return true;
			}
			if (Util.ValueChecker.IsEqual(positionToCheck - endPosition, 1e-09))
			{
				return true;
			}

			// When start exceeds end, no position passes both tests, so only positions matching a
			// boundary count as inside.
			if (positionToCheck < startPosition)
			{
				return false;
			}

			if (positionToCheck > endPosition)
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Translation index is based on stirrup count for each pattern, because the geometry is stored in order of patterns.
		/// </summary>
		private static int GetTranslationIndex(List<List<List<LCSysAtPath>>> rebarStirrupsLCSysPerPatterns, int stirrupListIndex)
		{
			int translationIndex = 0;
			// A single pattern always maps to pattern 0, whatever the index.
			if (rebarStirrupsLCSysPerPatterns.Count == 1)
			{
				return translationIndex;
			}

			for (int i = 0; i < rebarStirrupsLCSysPerPatterns.Count; i++)
			{
				// Stirrups of one pattern are flattened across its inner lists. With flattened
				// counts 3 and 4, index 5 fails 5 < 3, raises the running total to 3, then passes
				// 5 < 7 and returns pattern 1.
				List<LCSysAtPath> stirrupCountInPattern = rebarStirrupsLCSysPerPatterns[i].SelectMany(pattern => pattern).ToList();
				if (stirrupListIndex < stirrupCountInPattern.Count + translationIndex)
				{
					return i;
				}
				else
				{
					translationIndex += stirrupCountInPattern.Count;
				}
			}

			// -1 means the index is beyond the total stirrup count of all patterns.
			return -1;
		}


		/// <summary>
		/// Determines, if a position is inside a stirrup part pattern.
		/// </summary>
		private static bool IsInsidePartPattern(IList<IRebarPatternBase> existingPartsPattern, double distancesAlongPath)
		{
			if (existingPartsPattern == null)
			{
				// A null list places no restriction, so every position counts as inside.
				return true;
			}

			for (int i = 0; i < existingPartsPattern.Count; i++)
			{
				if (IsInsidePartPattern(existingPartsPattern[i], distancesAlongPath))
				{
					return true;
				}
			}

			return false;
		}



	}
}
