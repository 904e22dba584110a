/*
 * Creates and repairs welds, cleat fastener parts and bolt grids after one beam of a connection
 * has been cut by another. WeldBeams pairs plates of the two beams and asks GetMissingWeldInfos
 * which welds are missing. It turns each missing weld into a pair of weld lines and a copied
 * parameter set, then hands the list to HandleNewWeldsCreation, which builds the welds through the
 * model's builder. The two ReconstructWelds methods move existing welds from plates replaced by a
 * cut onto the plates that now carry the weld line, deleting each old weld before its copy is
 * created. ReconstructCleat and ReconstructBolts re-point fastener grids from removed plates to
 * their replacements.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using System;
using System.Collections.Generic;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	
	public static class SurfaceCutAllWelds
	{
		/// <summary>
		/// CropNewWeld leaves welds unchanged on beams that have this cross-section type.
		/// </summary>
		private const CrossSectionType SkippedCrossSectionType = (CrossSectionType)96;

		/// <summary>
		/// Weld lines are built in pairs: the first line lies on the plate that the missing-weld
		/// info marks as belonging to the beam, and the second lies on the other plate. weldParam
		/// applies to non-flange plates and flangesWeldParam to flanges. A null parameter set, or
		/// one of type None or PartialPen, creates no weld. weldClipper is cleared and reused for
		/// every clip.
		/// </summary>
		public static void WeldBeams(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam, IConnectedBeam cuttingBeam,
			IWeldDataParam weldParam, IWeldDataParam flangesWeldParam, ClipperController weldClipper, IEnumerable<(IPlate plateBelongsToBeam, IPlate plateDoesntBelongToBeam)> beamsPlates_Tuples = null)
		{
			var conBeams = new IConnectedBeam[] { modifiedBeam, cuttingBeam };
			// Plates of both beams are listed in order, modifiedBeam first. Welds and grids are
			// passed by ref to GetMissingWeldInfos.
			var beamsPlates = conBeams.SelectMany(x => x.GetPlates().Values).ToList();
			ICollection<IWeld> welds = model.GetWelds().Values;
			ICollection<IFastenerGrid> grids = model.GetFastenerGrids().Values;

			// Both tolerances go to GetMissingWeldInfos. closeTolerance also decides when a
			// trimmed weld end snaps onto an end of the original weld line.
			var overlapTolerance = 0.00001;
			var closeTolerance = 0.00001;

			if (beamsPlates_Tuples == null)
			{
				// Without given pairs, every unordered pair of plates with index i < j is formed,
				// and pairs whose plates report the same beam are dropped. With plates A and B on
				// the modified beam and C on the cutting beam, the candidates (A,B), (A,C) and
				// (B,C) leave (A,C) and (B,C). Fewer than two plates give an empty range.
				beamsPlates_Tuples = Enumerable.Range(0, beamsPlates.Count > 0 ? beamsPlates.Count - 1 : 0)
					.Select(index => new { key = index, value = beamsPlates[index] })
					.SelectMany(outer => beamsPlates.Skip(outer.key + 1), (outer, plate) => new { beamsPlate = outer, cuttingPlate = plate })
					.Where(cc => cc.beamsPlate.value.GetConnectedBeam() != cc.cuttingPlate.GetConnectedBeam())
					.Select(x => (x.beamsPlate.value, x.cuttingPlate));
			}

			// ToList materialises the infos so the loop below can index them.
			var missingWeldInfos = beamsPlates_Tuples.GetMissingWeldInfos(ref welds, ref grids, overlapTolerance, closeTolerance,
				modifiedIsPlateBelongsToBeam: true, modifiedIsPlateDoesntBelongToBeam: false).ToList();

			var newWelds = new List<(IWeldable weldable1, IWeldable weldable2, WeldGeometry weldGeometry, WeldDataParam weldParam, MissingWeldInfo missingWeldInfo)>();

			int i = 0;
			while (i < missingWeldInfos.Count)
			{
				var missWeldInfo = missingWeldInfos[i];
				var plateBelongsToBeam_inWeld = missWeldInfo.PlateBelongsToBeam_inWeld_MaybeNull;
				var lineOnPlate_Number = missWeldInfo.LineOnPlate_Number;
				var plateDoesntBelongToBeam_inWeld = missWeldInfo.PlateDoesntBelongToBeam_inWeld_MaybeNull;
				var lineOnDoesntBelong_Number = missWeldInfo.LineOnDoesntBelong_Number;

				// The flange parameter set is chosen by the plate marked as belonging to the beam,
				// not by the other plate.
				IWeldDataParam isThisWeldOfParam = plateBelongsToBeam_inWeld.IsFlange() ? flangesWeldParam : weldParam;
				// A missing parameter set behaves like None and skips the weld.
				var weldCode = isThisWeldOfParam?.WeldType ?? WeldTypeCode.None;

				switch (weldCode)
				{
					case WeldTypeCode.None:
					case WeldTypeCode.PartialPen:
						break;
					default:
						// A surface-type missing weld overrides any chosen type except None and
						// PartialPen, which were skipped above.
						if (missWeldInfo.WeldType == WeldTypeCode.Surface)
						{
							weldCode = WeldTypeCode.Surface;
						}
						// A fresh WeldDataParam copies the chosen set's values, so the weld type
						// can differ without changing the caller's object. All welds made from
						// this info share this one copy.
						var f = new WeldDataParam();
						f.Material = isThisWeldOfParam.Material;
						f.Thickness = isThisWeldOfParam.Thickness;
						f.Multiplicity = isThisWeldOfParam.Multiplicity;
						f.Layout = isThisWeldOfParam.Layout;
						f.Length = isThisWeldOfParam.Length;
						f.Pitch = isThisWeldOfParam.Pitch;
						f.WeldType = weldCode;
						var newParam = f;

						var linesList = new List<(IPolyLine3D Belongs, IPolyLine3D DoesntBelong)>();
						// Surface welds take both lines directly from the edge-to-edge weld lines
						// that each plate reports against the other.
						if (missWeldInfo.WeldType == WeldTypeCode.Surface)
						{
							var skutecnyVyrez_netvrda = plateDoesntBelongToBeam_inWeld.GetWelds(plateBelongsToBeam_inWeld, GeneralWeldPlacement.EdgeToEdge);

							ISegment3D isSurface_vyrez;
							// Line numbers are 1-based, so number 1 picks element 0. A number past
							// the count throws.
							if (lineOnPlate_Number <= skutecnyVyrez_netvrda.Count)
							{
								isSurface_vyrez = skutecnyVyrez_netvrda[lineOnPlate_Number - 1];
							}
							else
							{
								throw new Exception("Random exception: 95415614");
							}
							var belongs = new PolyLine3D(new ISegment3D[] { isSurface_vyrez });

							var skutecnyVyrez_vrda = plateBelongsToBeam_inWeld.GetWelds(plateDoesntBelongToBeam_inWeld, GeneralWeldPlacement.EdgeToEdge);
							ISegment3D isSurface;
							if (lineOnDoesntBelong_Number <= skutecnyVyrez_vrda.Count)
							{
								isSurface = skutecnyVyrez_vrda[lineOnDoesntBelong_Number - 1];
							}
							else
							{
								throw new Exception("Random exception: 95415614");
							}
							var doesntBelong = new PolyLine3D(new ISegment3D[] { isSurface });

							linesList.Add((belongs, doesntBelong));
						}
						else
						{
							// For other types, the first line is an edge-to-surface weld line that
							// the other plate reports against the belonging plate. The second line
							// is made by projecting the first line's two ends onto the other
							// plate's surface along that surface's normal.
							var skutecnyVyrez_netvrda = plateDoesntBelongToBeam_inWeld.GetWelds(plateBelongsToBeam_inWeld, GeneralWeldPlacement.EdgeToSurface);
							ISegment3D isSurface_vyrez;
							if (lineOnPlate_Number <= skutecnyVyrez_netvrda.Count)
							{
								isSurface_vyrez = skutecnyVyrez_netvrda[lineOnPlate_Number - 1];
							}
							else
							{
								throw new Exception("Random exception: 95415614");
							}
							var belongs = new PolyLine3D(new ISegment3D[] { isSurface_vyrez });

							var foo_bar = plateDoesntBelongToBeam_inWeld.Surface.Normal;
							Point3D midpoint_vyrez = GeomOperation.ToMediaPoint(isSurface_vyrez.StartPoint);
							Point3D midpoint_vyrez2 = GeomOperation.ToMediaPoint(isSurface_vyrez.EndPoint);
							StraightLine lineAlongVyrez = new StraightLine(ref midpoint_vyrez, ref foo_bar);
							StraightLine lineAlongVyrez2 = new StraightLine(ref midpoint_vyrez2, ref foo_bar);

							// pt2 and pt3 are the projections of the first line's start and end.
							// Together they form the second line before any clipping.
							IPoint3D pt2 = GeomOperation.ToIPoint3D(plateDoesntBelongToBeam_inWeld.Surface.IntersectWith(ref lineAlongVyrez));
							IPoint3D pt3 = GeomOperation.ToIPoint3D(plateDoesntBelongToBeam_inWeld.Surface.IntersectWith(ref lineAlongVyrez2));

							var doesntBelongSegment = new LineSegment3D(pt2, pt3);
							var doesntBelong = new PolyLine3D(new ISegment3D[] { doesntBelongSegment });
							linesList.Add((belongs, doesntBelong));

							var plateOutline = plateDoesntBelongToBeam_inWeld.Region.Outline;
							var dObestupnost = GeomOperation.GetPointPosition(plateOutline, pt2, 1e-05, 0.0001, false);
							var dObestupnost2 = GeomOperation.GetPointPosition(plateOutline, pt3, 1e-05, 0.0001, false);
							// An end counts as outside unless the outline test reports it inside
							// or on an edge. The line is clipped and trimmed only when at least
							// one end is inside or on the edge; when both ends are outside, the
							// projected line is kept as it is.
							bool startOutside = dObestupnost != IntersectionResults.OnEdge && dObestupnost != IntersectionResults.Inside;
							bool endOutside = dObestupnost2 != IntersectionResults.OnEdge && dObestupnost2 != IntersectionResults.Inside;
							if (!startOutside || !endOutside)
							{
								var plateLcs = plateDoesntBelongToBeam_inWeld.LCS;
								IPoint3D ptOnPlane = plateLcs.TransformToLCS(pt2);
								IPoint3D ptOnPlane2 = plateLcs.TransformToLCS(pt3);

								// The projected segment becomes a two-point path in the plate's
								// local XY plane. This lets the clipper cut it against the plate
								// outline converted into the same coordinates.
								var outl = new Polygon2D(new[] {
									new System.Windows.Point(ptOnPlane.X, ptOnPlane.Y),
									new System.Windows.Point(ptOnPlane2.X, ptOnPlane2.Y)
								});

								IPolyLine2D obr = GeomOperation.ConvertTo2D(plateOutline, plateLcs);

								weldClipper.Clear();
								weldClipper.AddPath(outl, PolyType.ptSubject);
								weldClipper.AddPath(obr, PolyType.ptClip);
								// Each returned path becomes one second line, so one missing weld
								// can yield several welds when the outline splits the segment.
								// Each piece starts paired with the same untrimmed first line. An
								// empty result throws.
								var result = weldClipper.Execute().ToList();
								if (result.Count > 0)
								{
									linesList.Clear();

									for (var j = 0; j < result.Count; j++)
									{
										var polyLine3D = GeometryTools.CreatePolyLine(result[j], plateLcs) as PolyLine3D;
										linesList.Add((belongs, polyLine3D));
									}
								}
								else
								{
									throw new Exception("Random exception: 642");
								}

								// Each first line is trimmed to the part facing its clipped second
								// line. Planes normal to the clipped segment through its two ends
								// cut the original weld line, giving the new start and end.
								for (var k = 0; k < linesList.Count; k++)
								{
									var lines = linesList[k];
									var cutSegment = lines.DoesntBelong.Segments[0] as LineSegment3D;
									var direction = GeomOperation.GetDirection(cutSegment);

									var startPlane = new Plane3D();
									startPlane.PointOnPlane = GeomOperation.ToMediaPoint(cutSegment.StartPoint);
									startPlane.NormalVector = direction;
									var endPlane = new Plane3D();
									endPlane.PointOnPlane = GeomOperation.ToMediaPoint(cutSegment.EndPoint);
									endPlane.NormalVector = direction;

									var weldLine = isSurface_vyrez as LineSegment3D;
									Point3D startPoint = GeomOperation.GetIntersection(startPlane, weldLine);
									Point3D endPoint = GeomOperation.GetIntersection(endPlane, weldLine);
									// If either plane yields a NaN point, the first line cannot be
									// trimmed and the method throws.
									if (GeomOperation.IsNaN(startPoint) || GeomOperation.IsNaN(endPoint))
									{
										throw new Exception("Weld line not on plate - should have already exist = 124");
									}

									Point3D weldStart = GeomOperation.ToMediaPoint(isSurface_vyrez.StartPoint);
									Point3D weldEnd = GeomOperation.ToMediaPoint(isSurface_vyrez.EndPoint);
									// The relative positions locate the intersections along the
									// original weld line from its start. The two range tests
									// together accept any value from -1 to 1 within 1e-06: 0.4 or
									// -0.2 pass, while 1.3 fails and leads to the snapping below.
									double startParameter = GeomOperation.GetRelativePosition(ref weldStart, ref weldEnd, ref startPoint);
									double endParameter = GeomOperation.GetRelativePosition(ref weldStart, ref weldEnd, ref endPoint);
									bool startOnWeld = MathTools.IsInRange(0d, 1d, startParameter, 1e-06) || MathTools.IsInRange(-1d, 0d, startParameter, 1e-06);
									bool endOnWeld = MathTools.IsInRange(0d, 1d, endParameter, 1e-06) || MathTools.IsInRange(-1d, 0d, endParameter, 1e-06);
									var weldEnds = new IPoint3D[] { isSurface_vyrez.StartPoint, isSurface_vyrez.EndPoint };

									// A point judged off the weld is replaced by the weld end it
									// coincides with within closeTolerance, if there is one.
									// Otherwise it is kept as computed.
									if (!startOnWeld)
									{
										IPoint3D isTheClosest1 = weldEnds.FirstOrDefault(x => GeomOperation.IsEqual(x, GeomOperation.ToIPoint3D(startPoint), closeTolerance));
										if (isTheClosest1 != null)
										{
											startPoint = GeomOperation.ToMediaPoint(isTheClosest1);
										}
									}
									if (!endOnWeld)
									{
										IPoint3D isTheClosest2 = weldEnds.FirstOrDefault(x => GeomOperation.IsEqual(x, GeomOperation.ToIPoint3D(endPoint), closeTolerance));
										if (isTheClosest2 != null)
										{
											endPoint = GeomOperation.ToMediaPoint(isTheClosest2);
										}
									}

									var trimmedSegment = new LineSegment3D();
									trimmedSegment.StartPoint = GeomOperation.ToIPoint3D(startPoint);
									trimmedSegment.EndPoint = GeomOperation.ToIPoint3D(endPoint);
									// The trimmed segment replaces the first line, while the
									// clipped second line stays.
									linesList[k] = (new PolyLine3D(new ISegment3D[] { trimmedSegment }), lines.DoesntBelong);
								}
							}
						}

						// Each line pair becomes one weld. When the two directions point against
						// each other (negative dot product), the second line is reversed so both
						// lines run the same way.
						for (int j = 0; j < linesList.Count; j++)
						{
							var myLine = linesList[j];
							var belong = myLine.Belongs;
							var doesntBelong = myLine.DoesntBelong;
							var vector1 = GeomOperation.GetDirection(belong.Segments[0]);
							var vector2 = GeomOperation.GetDirection(doesntBelong.Segments[0]);

							if (MathTools.IsLess(Vector3D.DotProduct(vector1, vector2), 0d, 1e-10))
							{
								doesntBelong = GeomOperation.Reverse(doesntBelong);
							}

							var geom = new WeldGeometry();
							geom.SecondLine = doesntBelong;
							geom.FirstLine = belong;

							// The other plate goes first and the belonging plate second.
							// CropNewWeld later reads the second welded element as the belonging
							// plate.
							newWelds.Add((plateDoesntBelongToBeam_inWeld, plateBelongsToBeam_inWeld, geom, newParam, missWeldInfo));
						}
						break;
				}
				i++;
			}

			// Welds are created only after every info is processed, with isModification false, so
			// finger welds may be cropped.
			HandleNewWeldsCreation(newWelds, model, context, modifiedBeam);
		}

		/// <summary>
		/// For each pair, welds on the modified plate that the running operation did not make are
		/// moved onto the cutting plate. A weld moves when FindClosestEdgeAtLine gives a zero
		/// parameter for its line against the cutting plate's outline edges. Old welds are deleted
		/// before their copies are created.
		/// </summary>
		public static void ReconstructWelds_MadeByPreviousCutOperations(List<(IPlate cuttingElement, IPlate modifiedElement)> newPlatePairs, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
		{
			if (modifiedBeam == null || newPlatePairs.Count == 0)
			{
				return;
			}

			var weldsToDelete = new List<IWeld>();
			var newWelds = new List<(IWeldable weldable1, IWeldable weldable2, WeldGeometry weldGeometry, WeldDataParam weldParam, MissingWeldInfo missingWeldInfo)>();
			double parameterOfClosestWeldEdge = 0;
			// originalPlate holds the tuple's cuttingElement and intersectingCuttingPlate holds
			// its modifiedElement.
			for (int j = 0; j < newPlatePairs?.Count; j++)
			{
				IPlate originalPlate = newPlatePairs[j].cuttingElement;
				IPlate intersectingCuttingPlate = newPlatePairs[j].modifiedElement;
				var edges = originalPlate.Region.Outline.Segments;
				var welds = intersectingCuttingPlate.GetWelds();
				var bb = 0;

				while (bb < welds.Count)
				{
					var weld = welds[bb];
					// Welds whose owner is the running operation are skipped.
					if (weld.OwnerId != context.OperationId)
					{
						var belongw = weld.WeldedElements[0];
						var doesntBelongw = weld.WeldedElements[1];

						IWeldable weldable1;
						IWeldable weldable2;
						ISegment3D applyLine;
						// When the modified plate is the second element, the first element stays,
						// the cutting plate takes the second place, and the weld's first line is
						// tested. When the modified plate is the first element of an on-edge weld,
						// the cutting plate takes the first place and the second line is tested.
						// Other welds are skipped.
						if (doesntBelongw == intersectingCuttingPlate)
						{
							weldable1 = belongw;
							weldable2 = originalPlate;
							applyLine = weld.Geometry.FirstLine.GetSegment(0);
						}
						else if (weld.Placement == WeldLinePlacemet.OnEdge && belongw == intersectingCuttingPlate)
						{
							weldable1 = originalPlate;
							weldable2 = doesntBelongw;
							applyLine = weld.Geometry.SecondLine.GetSegment(0);
						}
						else
						{
							bb++;
							continue;
						}

						var weldStraightLine = new StraightLine(applyLine);
						// parameterOfClosestWeldEdge is declared outside the loops and written by
						// ref. Only its absolute value is compared with zero, within 1e-06.
						GeometryTools.FindClosestEdgeAtLine(edges, weldStraightLine, ref parameterOfClosestWeldEdge, 1e-06);
						parameterOfClosestWeldEdge = Math.Abs(parameterOfClosestWeldEdge);
						if (MathTools.IsZero(parameterOfClosestWeldEdge, 1e-06))
						{
							var weldDataParam = weld.Parameters as IWeldDataParam;
							if (weldDataParam.WeldType != WeldTypeCode.None)
							{
								var weldData = GetWeldData(weldDataParam, weld);
								// The weld is removed from the model's weld map through its
								// key-value collection interface, matching both number and
								// instance. It is queued for DeleteWeld only when that removal
								// succeeds, but its copy is queued either way.
								if (((ICollection<KeyValuePair<int, IWeld>>)model.GetWelds()).Remove(new KeyValuePair<int, IWeld>(weld.Number, weld)))
								{
									weldsToDelete.Add(weld);
								}

								var missingWeldInfo = new MissingWeldInfo();
								// Only the weld type is set on the info, which lets
								// HandleNewWeldsCreation recognise surface welds.
								missingWeldInfo.WeldType = weldData.weldParam.WeldType;

								newWelds.Add((weldable1, weldable2, weldData.weldGeom, weldData.weldParam, missingWeldInfo));
							}
						}
					}
					bb++;
				}
			}

			// Deletion runs after both loops and before the copies are created.
			foreach (var weld in weldsToDelete)
			{
				model.DeleteWeld(weld);
			}

			// isModification true keeps CropNewWeld from changing finger weld types on moved
			// welds.
			HandleNewWeldsCreation(newWelds, model, context, modifiedBeam, isModification: true);
		}

		/// <summary>
		/// Moves welds found on the new plates of each pair. A weld whose second element is a plate
		/// of modifiedBeam is re-attached to the modified-beam plate with an outline or opening
		/// edge equal to its first line. A weld whose second element is a plate with no connected
		/// beam is moved to the cutting plate when its second line leaves the new plate's outline
		/// but fits within the cutting plate's outline.
		/// </summary>
		public static void ReconstructWelds_FromPlateMyWelds(List<(IPlate cuttingPlate, IPlate modifiedPlate)> newPlatePairs, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
		{
			if (modifiedBeam == null || newPlatePairs.Count == 0)
			{
				return;
			}

			// The region queries are lazy and are evaluated again for every weld searched below.
			// Union drops duplicate (plate, segments) tuples.
			var modifiedBeam_regions = modifiedBeam?.GetPlates()?.Values.Select(x => (plate: x, region: x.Region));
			var outlineSegments = modifiedBeam_regions.Select(r => (plate: r.plate, segments: r.region.Outline.Segments));
			var openingSegments = modifiedBeam_regions.Select(r => (plate: r.plate, segments: r.region.Openings.SelectMany(o => o.Segments)));
			var regionSegments = outlineSegments.Union(openingSegments);

			var newPlates = newPlatePairs.Select(r => r.modifiedPlate);
			var lines_withPlates = newPlates?.Select(p => (plate: p, welds: p.GetWelds()));

			// No new plates means there are no welds to move.
			if (!lines_withPlates.Any())
			{
				return;
			}

			var welds = model.GetWelds().Values;
			var weldsToDelete = new List<IWeld>();
			var newWelds = new List<(IWeldable weldable1, IWeldable weldable2, WeldGeometry weldGeometry, WeldDataParam weldParam, MissingWeldInfo missingWeldInfo)>();

			foreach (var plateWithWelds in lines_withPlates)
			{
				foreach (var weld in plateWithWelds.welds)
				{
					var weldDataParam = weld.Parameters as IWeldDataParam;
					// Welds of type None are never moved.
					if (weldDataParam.WeldType == WeldTypeCode.None)
					{
						continue;
					}

					var secondPlate = weld.WeldedElements[1] as IPlate;
					var firstPlate = weld.WeldedElements[0] as IPlate;

					// First case: the weld's second element is a plate of the modified beam, and
					// its first element is still among the model's plates.
					if (secondPlate != null && secondPlate.GetConnectedBeam() == modifiedBeam && model.GetPlates().Values.Contains(firstPlate))
					{
						var weldSegment = weld.Geometry.FirstLine.GetSegment(0);
						// The first region whose outline or opening segments contain a segment
						// equal to the weld's first line, within 1e-06, gives the target plate.
						// Without a match, the default tuple has both parts null.
						var region = regionSegments.FirstOrDefault(x => x.segments.Any(s => GeomOperation.IsEqual(s, weldSegment, 1e-06)));
						var (regionPlate, segmentsOfRegion) = region;

						// The weld is skipped in three cases: no region matches, no model weld has
						// an equal first line, or the matching plate is the one it is already
						// welded to.
						if (regionPlate == null && segmentsOfRegion == null
							|| welds.FirstOrDefault(w => GeomOperation.IsEqual(w.Geometry.FirstLine.GetSegment(0), weldSegment, 1e-06)) == null
							|| region.plate == secondPlate)
						{
							continue;
						}

						var weldData = GetWeldData(weldDataParam, weld);
						weldsToDelete.Add(weld);

						var missingWeldInfo = new MissingWeldInfo();
						missingWeldInfo.WeldType = weldData.weldParam.WeldType;
						// The copy joins the same first plate to the plate whose edge matched.
						newWelds.Add((firstPlate, region.plate, weldData.weldGeom, weldData.weldParam, missingWeldInfo));
						continue;
					}

					// Second case: the second element is a plate not tied to any beam.
					if (secondPlate != null && secondPlate.GetConnectedBeam() == null)
					{
						// When no pair matches, FirstOrDefault on value tuples returns a tuple of
						// nulls, hence the null test on both parts.
						var platePair = newPlatePairs.FirstOrDefault(x => x.modifiedPlate == firstPlate);
						if (platePair.cuttingPlate != null || platePair.modifiedPlate != null)
						{
							var secondSegment = weld.Geometry.SecondLine.GetSegment(0);
							// A weld is moved only when its second line is not wholly on the new
							// plate and lies wholly on the cutting plate.
							if (!IntersectAndArePartOfPlateOutline(secondSegment, firstPlate))
							{
								if (IntersectAndArePartOfPlateOutline(secondSegment, platePair.cuttingPlate))
								{
									// The copy keeps both lines and joins the cutting plate to the
									// same second plate.
									var weldData = GetWeldData(weldDataParam, weld);
									weldsToDelete.Add(weld);

									var missingWeldInfo = new MissingWeldInfo();
									missingWeldInfo.WeldType = weldData.weldParam.WeldType;
									newWelds.Add((platePair.cuttingPlate, secondPlate, weldData.weldGeom, weldData.weldParam, missingWeldInfo));
								}
							}
						}
					}
				}
			}

			foreach (var weld in weldsToDelete)
			{
				model.DeleteWeld(weld);
			}

			HandleNewWeldsCreation(newWelds, model, context, modifiedBeam, isModification: true);
		}

		/// <summary>
		/// Creates each queued weld through the model builder, then sets its geometry and
		/// placement. A box around modifiedBeam's plates is built once beforehand for CropNewWeld.
		/// </summary>
		private static void HandleNewWeldsCreation(List<(IWeldable weldable1, IWeldable weldable2, WeldGeometry weldGeometry, WeldDataParam weldParam, MissingWeldInfo missingWeldInfo)> newWelds, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam, bool isModification = false)
		{
			if (modifiedBeam == null || newWelds.Count == 0)
			{
				return;
			}

			// The box is inflated with both ends of every outline segment of every plate of
			// modifiedBeam, in beam-local coordinates, so it encloses the beam's plates as they
			// are now.
			BoundingBox3D sandbox = new BoundingBox3D();
			foreach (var plate in modifiedBeam.GetPlates().Values)
			{
				foreach (var wline in plate.Region.Outline.Segments)
				{
					var start = modifiedBeam.LCS.TransformToLCS(wline.StartPoint);
					sandbox.Inflate(start);
					var end = modifiedBeam.LCS.TransformToLCS(wline.EndPoint);
					sandbox.Inflate(end);
				}
			}

			foreach (var elem in newWelds)
			{
				var weld = model.GetBuilder().CreateWeld(context, elem.weldable1, elem.weldable2, elem.weldParam);

				weld.Geometry = elem.weldGeometry;
				var weldType = elem.weldParam.WeldType;
				// Placement follows the info's weld type, not the parameter's. Infos built in the
				// reconstruct methods carry the copied weld's type.
				if (elem.missingWeldInfo.WeldType == WeldTypeCode.Surface)
				{
					weld.Placement = WeldLinePlacemet.OnEdge;
				}

				if (!isModification)
				{
					// Only FingerRoot and FingerLeft welds go through CropNewWeld.
					if (weldType == WeldTypeCode.FingerRoot || weldType == WeldTypeCode.FingerLeft)
					{
						CropNewWeld(weld, weldType, modifiedBeam, sandbox);
					}
				}
			}
		}

		#region FingerRootToFingerLeft

		/// <summary>
		/// Swaps FingerRoot and FingerLeft when a test point near the weld falls at position 1 of
		/// the beam box. The test point is the midpoint of the weld's first line in beam-local
		/// coordinates, moved along the second welded plate's Z axis by that plate's thickness.
		/// </summary>
		private static void CropNewWeld(IWeld weld, WeldTypeCode weldType, IConnectedBeam modifiedBeam, BoundingBox3D beamBox)
		{
			if (ConnectedBeamTools.HasCrossSectionType(modifiedBeam, SkippedCrossSectionType))
				return;

			IPlate belongsToBeam = weld.WeldedElements[1] as IPlate;
			var axisZ = new CI.Geometry3D.Vector3D(belongsToBeam.LCS.AxisZ);
			CI.Geometry3D.Vector3D normal = axisZ.Normalize;
			// The axis is normalised before it is expressed in beam coordinates and scaled, so a
			// plate 12 thick gives the unit axis times 12 as the offset.
			normal = modifiedBeam.LCS.TransformToLCS(normal);
			normal = normal * belongsToBeam.Thickness;

			var weldSegment = weld.Geometry.FirstLine.GetSegment(0);
			Point3D start = GeomOperation.ToMediaPoint(weldSegment.StartPoint);
			Point3D end = GeomOperation.ToMediaPoint(weldSegment.EndPoint);
			IPoint3D midPoint = GeomOperation.ToIPoint3D(GeomOperation.GetMidPoint(ref start, ref end));
			midPoint = modifiedBeam.LCS.TransformToLCS(midPoint);
			GeomOperation.Move(midPoint, normal);
			// The box and the point are both in modifiedBeam's LCS. Any position other than 1
			// leaves the type unchanged.
			int position = beamBox.GetPosition(midPoint);

			switch (weldType)
			{
				case WeldTypeCode.FingerRoot:
					if (position == 1)
					{
						weld.WeldType = WeldTypeCode.FingerLeft;
					}
					break;
				case WeldTypeCode.FingerLeft:
					if (position == 1)
					{
						weld.WeldType = WeldTypeCode.FingerRoot;
					}
					break;
			}
		}

		#endregion FingerRootToFingerLeft

		/// <summary>
		/// Builds the parameters and geometry for a replacement weld. The parameter values come
		/// from fromWeld, except the weld type, which is read from the weld itself. Both lines are
		/// wrapped in new PolyLine3D objects.
		/// </summary>
		private static (WeldDataParam weldParam, WeldGeometry weldGeom) GetWeldData(IWeldDataParam fromWeld, IWeld weldOfThicknessOfBelongsToBeamPlate)
		{
			var geom_parameters2 = new WeldDataParam();
			geom_parameters2.Material = fromWeld.Material;
			geom_parameters2.Thickness = fromWeld.Thickness;
			geom_parameters2.Multiplicity = fromWeld.Multiplicity;
			geom_parameters2.Layout = fromWeld.Layout;
			geom_parameters2.Length = fromWeld.Length;
			geom_parameters2.Pitch = fromWeld.Pitch;
			geom_parameters2.WeldType = weldOfThicknessOfBelongsToBeamPlate.WeldType;

			var firstLine = new PolyLine3D(weldOfThicknessOfBelongsToBeamPlate.Geometry.FirstLine);
			var secondLine = new PolyLine3D(weldOfThicknessOfBelongsToBeamPlate.Geometry.SecondLine);
			var geom2 = new WeldGeometry();
			geom2.SecondLine = secondLine;
			geom2.FirstLine = firstLine;

			return (geom_parameters2, geom2);
		}

		/// <summary>
		/// Tests both ends of a segment against the plate's outer outline only; openings are not
		/// considered. The tolerances are the same ones WeldBeams uses for its outline test.
		/// </summary>
		private static bool IntersectAndArePartOfPlateOutline(ISegment3D weldGeometryLine, IPlate plate)
		{
			var weldStartPoint = weldGeometryLine.StartPoint;
			var weldEndPoint = weldGeometryLine.EndPoint;

			var edge_Surf1 = GeomOperation.GetPointPosition(plate.Region.Outline, weldStartPoint, 1e-05, 0.0001, false);
			var edge_Surf2 = GeomOperation.GetPointPosition(plate.Region.Outline, weldEndPoint, 1e-05, 0.0001, false);

			var startOutside = edge_Surf1 != IntersectionResults.OnEdge && edge_Surf1 != IntersectionResults.Inside;
			var endOutside = edge_Surf2 != IntersectionResults.OnEdge && edge_Surf2 != IntersectionResults.Inside;

			// True only when both ends are inside the outline. Ends on the boundary count as
			// inside.
			return !startOutside && !endOutside;
		}

		/// <summary>
		/// Re-points cleat fastener grids. Every grid part whose plate is the modified plate of a
		/// pair moves to that pair's cutting plate, provided that cutting plate now belongs to
		/// modifiedBeam.
		/// </summary>
		public static void ReconstructCleat_FromRemovedPlates(List<(IPlate cuttingPlate, IPlate modifiedPlate)> newPlatePairs, IConnectionModel model, IConnectedBeam modifiedBeam)
		{
			if (modifiedBeam == null)
			{
				return;
			}

			// A grid counts as a cleat grid when the parameter item with its owner id is an
			// ICleatParam. The grids are copied to a list before any parts are changed.
			foreach (var grid in model.GetFastenerGrids().Values.ToList())
			{
				if (model.GetParameters().Items.FirstOrDefault(x => x is ICleatParam cleat && cleat.Id == grid.OwnerId) is ICleatParam)
				{
					foreach (var plate in grid.Parts.Select(x => x.Plate))
					{
						var platePair = newPlatePairs.Where(x => x.modifiedPlate == plate).FirstOrDefault();
						// A default tuple of nulls means no pair matched this plate.
						if (platePair.cuttingPlate != null || platePair.modifiedPlate != null)
						{
							if (modifiedBeam.GetPlates().Values.Contains(platePair.cuttingPlate))
							{
								var newPlate = platePair.cuttingPlate;
								// Every part of this grid that references the old plate gets the
								// new one.
								CI.Extension.ForEach(grid.Parts.Where(x => x.Plate == plate), x => x.Plate = newPlate);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves bolt grids off plates that report modifiedBeam as their beam but are not among its
		/// current plates. The first such part plate is replaced by the single current plate lying
		/// in the same plane. The grid is then recreated from a copy of its parameter, and the old
		/// grid is removed.
		/// </summary>
		public static void ReconstructBolts_FromRemovedPlates(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
		{
			if (modifiedBeam == null)
			{
				return;
			}

			var beamPlates = modifiedBeam.GetPlates().Values;
			// The list snapshot lets grids be created and removed inside the loop without changing
			// the sequence being walked.
			foreach (var grid in model.GetFastenerGrids().Values.ToList())
			{
				// The cast does not filter, so Any is true whenever the grid has connectors.
				var bolts = grid.Connectors.Select(x => x as IBolt);
				var gridParam = model.GetParameters().Items.FirstOrDefault(x => x is IConnectorGridParam param && param.Id == grid.OwnerId) as IConnectorGridParam;
				if (bolts.Any() && gridParam != null)
				{
					var plate = grid.Parts.Select(x => x.Plate).FirstOrDefault(x => x.GetConnectedBeam() == modifiedBeam);
					if (plate != null && !beamPlates.Contains(plate))
					{
						var plateSurface = plate.Surface;
						var surfacePoint = plateSurface.Point;
						// A beam plate counts as coplanar when the old plate's surface point lies
						// on its surface within 1e-09.
						var samePlanePlates = beamPlates.Where(x => MathTools.IsZero(Math.Abs(x.Surface.DistanceTo(ref surfacePoint)), 1e-09));
						// Zero or several candidates leave the grid as it is.
						if (samePlanePlates.Count() == 1)
						{
							// Only the copied list is edited. The replacement takes the old
							// plate's index, so the plate order in the parameter is kept.
							var plates = new List<IPlate>(gridParam.Plates);
							int index = plates.IndexOf(plate);
							plates[index] = samePlanePlates.First();

							var newGridParam = new ConnectorGridParam(gridParam);
							newGridParam.Plates = plates;

							// The new grid reuses the old transform and position with an empty
							// rectangle. The old grid is then removed by its number.
							model.GetBuilder().CreateConnectorGrid(context, newGridParam, grid.Transform, gridParam.Position, default(System.Windows.Rect));
							model.GetFastenerGrids().Remove(grid.Number);
						}
					}
				}
			}
		}
	}
}
