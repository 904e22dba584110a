/*
 * Builds lists of regions along a design member, each with a start and end position. It produces
 * cross-section regions from the member's span elements, per-segment regions for single rebars,
 * and per-group regions for stirrup patterns. The member length from DesignMemberWrapper.GetLength
 * converts positions to fractions of the whole member wherever a region is relative. Each builder
 * with an out parameter assigns a new list before any early return, so callers get a non-null,
 * possibly empty, result. The builders share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

// Geometry classes
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry3DModifiers;
using CI.Geometry3DModifiers.Positioners;

// structural elements classes
using CI.ReinforcedSection;
using CI.ReinforcedSection.Wrappers;
using ReinforcedSection = CI.ReinforcedSection.Wrappers;
using GALVENO.StructModel.Structure;
using CI.Common.ExtensionMethods;
using CI.Loading;
using CI.Material;
using GALVENO.Services;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection.ShapeCreators;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.DataModel.Structure;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{

		#region ReinforcedSectionRegion

		/// <summary>
		/// Produces relative cross-section regions that together cover the span polyline in order.
		/// Consecutive span elements with the same non-tapered section are merged into one region.
		/// For example, with a length of 10 and elements of 4 and 6 sharing a section, the region
		/// 0–0.4 is created and then stretched to 0–1.0.
		/// </summary>
		public static void CreateElement1DRegions(DesignMemberWrapper designMemberHelper, out List<ReinforcedSectionRegion> element1DRegions)
		{

			element1DRegions = new List<ReinforcedSectionRegion>();
			// Running absolute distance from the polyline start to the current span element,
			// summed over every element of every member.
			double position = 0;
			double length = designMemberHelper.GetLength();
			ReinforcedSectionRegion lastRegion = null;
			// Set per element when it can extend lastRegion instead of opening a new one.
			bool isNext;


			for (int i = 0; i < designMemberHelper.GetSpanPolyLine().GetMembers().Count; i++)
			{


				// A member that is not an IMember1D becomes null here and fails on the next call.
				IMember1D member1d = designMemberHelper.GetSpanPolyLine().GetMembers()[i] as IMember1D;

				IList<ISpanElement> spanElements = member1d.DistinctUnityElements(true);

				for (int beamId = 0; beamId < spanElements.Count; beamId++)
				{
					ISpanElement spanElement = spanElements[beamId];
					double lengthPart = spanElement.Geometry.Length;
				
					// Merging needs a previous region, the same CrossSection compared with ==, and
					// a non-tapered previous section, because a tapered section cannot be
					// stretched over a longer length.
					isNext = false;
					if (lastRegion != null)
					{
						if (lastRegion.GetReinforcedSection().CrossSection == spanElement.CrossSection)
						{
							if (!(lastRegion.GetReinforcedSection() is ITaperedReinfSection))
							{
								isNext = true;
							}
						}
					}

					if (isNext)
					{

						// Only the end moves; the start stays where the first merged element
						// began.
						lastRegion.EndPosition = (position + lengthPart) / length;

					}
					else
					{
						// A RefSection counts only when it is non-null and differs from
						// CrossSection; the section is then built from both, cross-section first.
						bool isReferenceSection = false;
						if (spanElement.RefSection != spanElement.CrossSection && spanElement.RefSection != null)
							isReferenceSection = true;

						ReinfSection section = null;
						if (!isReferenceSection)
							section = new ReinfSection(spanElement.CrossSection);
						else
						{
							section = new ReinfSection();
							section.AddSection(spanElement.CrossSection);
							section.AddSection(spanElement.RefSection);
						}

						// The section is set up with the country id of the member's model before
						// it is wrapped in a region.
						section.ApplyMember(DesignMemberWrapper.GetCountryId(member1d.Model));
						ReinforcedSectionRegion reg1d = new ReinforcedSectionRegion(
							true,
							position / length,
							(position + lengthPart) / length, section);

						element1DRegions.Add(reg1d);
						lastRegion = reg1d;
					}
					// Advanced for merged and new regions alike, so the next element starts where
					// this one ended.
					position += lengthPart;

				}
			}
		}


		/// <summary>
		/// Returns nested lists indexed by rebar, then pattern path, then geometry segment. A tuple
		/// or path that is null is skipped without a placeholder, so output indices line up with
		/// the input only when no nulls occur.
		/// </summary>
		public static void CreateRebarSingleRegions(
			DesignMemberWrapper designMemberHelper, List<Tuple<IRebarSingle, List<List<IRebarSingleGeometry>>, List<List<PolyLine3DRelativePositions>>>> rebars,
			out List<List<List<ReinforcedSectionRegionRebarSingle>>> regions)
		{
			regions = new List<List<List<ReinforcedSectionRegionRebarSingle>>>();

			if (designMemberHelper == null)
			{
				return;
			}

			double designMemberLength = designMemberHelper.GetLength();

			// A member length equal to 1e-9 under MathOperations.EqualsDouble returns the empty
			// list before any division by the length.
			if (MathOperations.EqualsDouble(designMemberLength, 1e-9))
			{
				return;
			}

			// Member locations are looked up over the whole polyline, not only one member.
			List<IMember1D> members = designMemberHelper.GetSpanPolyLine().GetMembers().Select(m => m as IMember1D).ToList();

			if (members == null || members.Count <= 0)
			{
				return;
			}

			for (int rbId = 0; rbId < rebars.Count; rbId++)
			{
				Tuple<IRebarSingle, List<List<IRebarSingleGeometry>>, List<List<PolyLine3DRelativePositions>>> currenTuple = rebars[rbId];
				if (currenTuple != null)
				{
					IRebarSingle currentRebar = currenTuple.Item1;

					List<List<IRebarSingleGeometry>> rebarPatternPaths = currenTuple.Item2;
					if (rebarPatternPaths != null)
					{
						List<List<PolyLine3DRelativePositions>> rebarPatternAlignments = currenTuple.Item3;
						if (rebarPatternAlignments != null)
						{
							// Alignments, when given, must match the paths one to one; the
							// geometry-count and segment-count checks below add the same rule at
							// deeper levels and throw a plain Exception on mismatch.
							if (rebarPatternPaths.Count != rebarPatternAlignments.Count)
							{
								throw new Exception();
							}
						}

						List<List<ReinforcedSectionRegionRebarSingle>> regions1 = new List<List<ReinforcedSectionRegionRebarSingle>>();

						for (int pathIndex = 0; pathIndex < rebarPatternPaths.Count; pathIndex++)
						{
							List<IRebarSingleGeometry> rebarGeometries = rebarPatternPaths[pathIndex];
							if (rebarGeometries != null)
							{
								List<PolyLine3DRelativePositions> rebarAlignment = null;
								if (rebarPatternAlignments != null)
								{
									rebarAlignment = rebarPatternAlignments[pathIndex];
									if (rebarGeometries.Count != rebarAlignment.Count)
									{
										throw new Exception();
									}
								}

								// microgeometries for current pathId
								List<ReinforcedSectionRegionRebarSingle> microGeoRegions = new List<ReinforcedSectionRegionRebarSingle>();

								// A null geometry adds nothing, but microGeoRegions is still added
								// for the path, possibly empty.
								for (int geoId = 0; geoId < rebarGeometries.Count; geoId++)
								{
									IRebarSingleGeometry rebarGeo = rebarGeometries[geoId];

									if (rebarGeo != null)
									{
										PolyLine3DRelativePositions microSegmentsRelativePositions = null;
										if (rebarPatternAlignments != null)
										{
											microSegmentsRelativePositions = rebarAlignment[geoId];
											if (rebarGeo.GetRebarTransGeo3D().Count != microSegmentsRelativePositions.Count)
											{
												throw new Exception();
											}
										}

										// One region is attempted for each segment of the
										// transformed 3D geometry.
										int countMicroSegments = rebarGeo.GetRebarTransGeo3D().GetSegments().Count();
										if (countMicroSegments > 0)
										{
											for (int segmentId = 0; segmentId < countMicroSegments; segmentId++)
											{
												bool isTest1 = false;
												IPoint3D pStartRebarM1 = rebarGeo.GetRebarTransGeo3D().GetSegments().ElementAt(segmentId).StartPoint;

												double segmentStartPosition1 = 0;
												// With alignments, the point looked up is the
												// segment's start taken from the relative-position
												// data, sorted by its column sort; without them it
												// is the raw segment start point.
												if (microSegmentsRelativePositions != null)
												{
													double startMemberPosition1 = 0d;
													IPoint3D testPoint1 = microSegmentsRelativePositions.GetSegments3DRelativePositions().ElementAt(segmentId).GetStartRelativePositions(microSegmentsRelativePositions.GetColSort());
													bool relativePositionsSucceed1 = RelativePositions(members, testPoint1, out startMemberPosition1);
													isTest1 = true;
													
													// The position is capped at the member length before
													// division, so a point past the end maps to 1. For
													// example, 12.5 on a 10-long member gives 1.0, and
													// 2.5 gives 0.25.
													segmentStartPosition1 = (Math.Min(startMemberPosition1, designMemberLength) / designMemberLength);
													isTest1 = relativePositionsSucceed1;
												}
												else
												{
													double startMemberPosition1 = 0d;
													bool relativePositionsSucceed1 = RelativePositions(members, pStartRebarM1, out startMemberPosition1);
													isTest1 = true;															
													segmentStartPosition1 = (Math.Min(startMemberPosition1, designMemberLength)) / designMemberLength;
													isTest1 = relativePositionsSucceed1;
												}
												
												bool isTest2 = false;

												IPoint3D pEndRebarM1 = rebarGeo.GetRebarTransGeo3D().GetSegments().ElementAt(segmentId).EndPoint;

												double segmentEndPosition1 = 0d;
												if (microSegmentsRelativePositions != null)
												{
													IPoint3D testPoint2 = microSegmentsRelativePositions.GetSegments3DRelativePositions().ElementAt(segmentId).GetEndRelativePositions(microSegmentsRelativePositions.GetColSort());
													double endMemberPosition1 = 0d;
													bool relativePositionsSucceed2 = RelativePositions(members, testPoint2, out endMemberPosition1);
													isTest2 = true;

													segmentEndPosition1 = (Math.Min(endMemberPosition1, designMemberLength) / designMemberLength);
													isTest2 = relativePositionsSucceed2;
												}
												else
												{
													double endMemberPosition1 = 0d;
													bool relativePositionsSucceed2 = RelativePositions(members, pEndRebarM1, out endMemberPosition1);
													isTest2 = true;
													segmentEndPosition1 = (Math.Min(endMemberPosition1, designMemberLength)) / designMemberLength;
													isTest2 = relativePositionsSucceed2;
												}

												// A segment is kept only when both the start and end
												// lookups succeed; otherwise it is dropped without
												// error.
												if (isTest1 && isTest2)
												{
													if (!MathOperations.EqualsDouble(designMemberLength, 1e-9))
													{
														ReinforcedSectionRegionRebarSingle microGeoRegion = new ReinforcedSectionRegionRebarSingle(true, segmentStartPosition1, segmentEndPosition1, currentRebar, rebarGeo);
														microGeoRegion.Diameter = designMemberLength;
														microGeoRegions.Add(microGeoRegion);
													}
												}
											}
										}
									}
								}

								regions1.Add(microGeoRegions);
							}
						}
						regions.Add(regions1);
					}
				}
			}
		}

		#endregion

		#region ReinforcedSectionRegionRebarStirrups


		/// <summary>
		/// Builds one list of stirrup regions for each visible group, in group order. Invisible
		/// groups add no entry, so list indices do not have to match the input groups.
		/// </summary>
		public static void CreateRebarStirrupsRegions(DesignMemberWrapper designMemberHelper,
			IList<IRebarStirrupGroup> rebarStirrupGroup, bool extendSmallStartEndRegions,
			out List<List<ReinforcedSectionRegionRebarStirrups>> regions)
		{
			regions = new List<List<ReinforcedSectionRegionRebarStirrups>>();
			if (rebarStirrupGroup == null)
			{
				return;
			}


			double designMemberLength = designMemberHelper.GetLength();
			if (MathOperations.EqualsDouble(designMemberLength, 1e-9))
			{
				return;
			}

			foreach (IRebarStirrupGroup rebarGroup in rebarStirrupGroup)
			{
				if (rebarGroup.IsVisible)
				{
					List<ReinforcedSectionRegionRebarStirrups> groupRegions = new List<ReinforcedSectionRegionRebarStirrups>();


					IList<IRebarPatternBase> patterns = rebarGroup.RebarPatterns;
					IRebarStirrups rebarStirrups = rebarGroup.Rebar;
					IRebarStirrupPatternCollection rebarStirrupPatternCollection = rebarStirrups.StirrupPatterns;


					double minPos = 0.0;
					double maxPos = 0.0;
					// True when the member supplies absolute min and max stirrup positions;
					// without them, pattern positions are used unchanged.
					bool isGlobalMinMaxStirrupPosRel = false;

					// The patterns are positioned according to the first and last stirrup geometry along the member
					// IMPORTANT: But the coordinates are supposed to be relative to the element

					ISpanRebarParentElementDesignMember parentInMemberTarget = rebarStirrups.Member as ISpanRebarParentElementDesignMember;
					if (parentInMemberTarget != null)
					{
						// get min and max stirrups position
						isGlobalMinMaxStirrupPosRel = true;
						minPos = parentInMemberTarget.ElementRebarPositions.MinStirrupsPositionAbsolute;
						maxPos = parentInMemberTarget.ElementRebarPositions.MaxStirrupsPositionAbsolute;
					}


					// Without group-level patterns, each stirrup pattern maps to one region; with
					// them, each stirrup pattern is cut against every group pattern.
					for (int key = 0; key < rebarStirrupPatternCollection.Count; key++)
					{
						IRebarStirrupPattern pattern = rebarStirrupPatternCollection[key];

						if (patterns == null)
						{
							ReinforcedSectionRegionRebarStirrups groupRegion;
							if (isGlobalMinMaxStirrupPosRel)
							{
								if (pattern.IsPositionRelative)
								{
									// Relative positions are semi-relative in SetRelativeZone sense
									// Since we don't know glabal min/max positions now, we take positions relative to 
									// rebar pattern collection min and max position relative

									double diffuse = maxPos - minPos;
									// A relative pattern is scaled into the min–max stirrup span
									// and then made relative to the full member. For example, with
									// min 0.5, max 4.5 and length 5, the pattern 0.25–0.75 becomes
									// (1+0.5)/5 = 0.3 to (3+0.5)/5 = 0.7.
									double zoneStartPos = (pattern.StartPosition * diffuse + minPos) / designMemberLength;
									double zoneEndPos = (pattern.EndPosition * diffuse + minPos) / designMemberLength;

									groupRegion = new ReinforcedSectionRegionRebarStirrups(
										pattern.IsPositionRelative,
										zoneStartPos,
										zoneEndPos,
										pattern.SetWholeRange,
										rebarStirrups, null);
								}
								else
								{
									// An absolute pattern is shifted by the first stirrup position
									// and stays absolute.
									groupRegion = new ReinforcedSectionRegionRebarStirrups(
										pattern.IsPositionRelative,
										minPos + pattern.StartPosition,
										minPos + pattern.EndPosition,
										pattern.SetWholeRange,
										rebarStirrups, null);
								}
							}
							else
							{
								groupRegion = new ReinforcedSectionRegionRebarStirrups(
									pattern.IsPositionRelative,
									pattern.StartPosition,
									pattern.EndPosition,
									pattern.SetWholeRange,
									rebarStirrups, null);
							}

							groupRegion.Diameter = designMemberLength;
							groupRegions.Add(groupRegion);
						}
						else
						{
							// The stirrup pattern's own range is intersected below; Diameter is
							// set to the member length on both regions before GetIntersection is
							// called.
							ReinforcedSectionRegionBase mainGroupRegion = new ReinforcedSectionRegionBase(
								pattern.IsPositionRelative,
								pattern.StartPosition,
								pattern.EndPosition
							);
							mainGroupRegion.Diameter = designMemberLength;

							for (int patternId = 0; patternId < patterns.Count; patternId++)
							{
								IRebarPatternBase insidePattern = patterns[patternId];
								if (insidePattern != null)
								{
									ReinforcedSectionRegionBase insideRegion = new ReinforcedSectionRegionBase(
										insidePattern.IsPositionRelative,
										insidePattern.StartPosition,
										insidePattern.EndPosition
									);
									insideRegion.Diameter = designMemberLength;

									// Non-overlapping pairs give null and add no region; each
									// overlap adds one region that keeps the stirrup pattern's
									// SetWholeRange.
									ReinforcedSectionRegionBase intersection = mainGroupRegion.GetIntersection(insideRegion);
									if (intersection != null)
									{
										ReinforcedSectionRegionRebarStirrups groupRegion = new ReinforcedSectionRegionRebarStirrups(
											intersection.IsPositionRelative,
											intersection.StartPosition,
											intersection.EndPosition,
											pattern.SetWholeRange,
											rebarStirrups, null);

										groupRegion.Diameter = designMemberLength;
										groupRegions.Add(groupRegion);
									}
								}
							}
						}
					}

					regions.Add(groupRegions);
				}
			}

			// extend regions to fill small gaps in bottom and top region at the element

			if (extendSmallStartEndRegions)
			{
				// Small gaps at the member ends are closed. For example, with length 6 and a
				// relative first start of 0.005 (0.03 absolute), a SmallestDiameter of 0.04 moves
				// the start to 0.
				for (int groupId = 0; groupId < regions.Count; groupId++)
				{
					List<ReinforcedSectionRegionRebarStirrups> currentGroupRegions = regions[groupId];

					if (currentGroupRegions.Count > 0)
					{
						// First and last are taken by list order, which is the pattern order, not
						// by position along the member.
						ReinforcedSectionRegionRebarStirrups fistReg = currentGroupRegions[0];
						ReinforcedSectionRegionRebarStirrups lastReg = currentGroupRegions[currentGroupRegions.Count - 1];
						double posAbs = fistReg.StartPosition;
						if (fistReg.IsPositionRelative)
							posAbs = posAbs * designMemberLength;
						if (posAbs > 0)
						{
							if (Math.Abs(posAbs) <= Math.Abs(fistReg.SmallestDiameter))
							{
								fistReg.StartPosition = 0;
							}
						}

						posAbs = lastReg.EndPosition;
						if (lastReg.IsPositionRelative)
							posAbs = posAbs * designMemberLength;
						// The end gap is measured in absolute units. When it is within
						// SmallestDiameter, the end is set to the member end in the region's own
						// units: 1.0 if relative, otherwise the length.
						if (posAbs < designMemberLength)
						{
							if (Math.Abs(designMemberLength - posAbs) <= Math.Abs(lastReg.SmallestDiameter))
							{
								if (lastReg.IsPositionRelative)
									lastReg.EndPosition = 1.0;
								else
									lastReg.EndPosition = designMemberLength;
							}
						}
					}
				}
			}
		}


		public static void CreateRebarStirrupsRegions(
			DesignMemberWrapper dm,
			List<List<Tuple<IRebarStirrups, IRebarStirrupGeometry>>> rebars,
			ref List<List<ReinforcedSectionRegionRebarStirrups>> regions)
		{

		}

		#endregion
	}
}
