/*
 * Cuts plates of a modified beam against a cutting beam. It first builds a thin shell around the
 * cutting plate: one 0.0001-thick wall per outline segment, plus a top and a bottom face. That
 * shell becomes the plate set of a solid clone of the cutting beam. The clone drives
 * CutOutlineOfPlate for each modified plate, and the plate's openings are split along the
 * projected cut segments. Beam plates with zero area, or with an outline point between the cutting
 * plate's faces, are then removed with their welds. The remaining plates are post-processed,
 * renumbered and validated, and unused paired plates are deleted last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Singletons;
using ClipperController = CI.Geometry2D.ClipperController;
using IPolyLine2D = CI.Geometry2D.IPolyLine2D;
using ISegment2D = CI.Geometry2D.ISegment2D;
using Region2D = CI.Geometry2D.Region2D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		public static void CutBeamBySinglePlateNvol(IConnectionModel model, IScriptExecutionContext context,
			IConnectedBeam modifiedBeam, IPlate[] modifiedPlates, IConnectedBeam cuttingBeam,
			CutMethod cutMethod, double offset)
		{
			var plateFilter = new ConnectionPlateFilter();
			// The filter needs the model before IsPairedPlate runs on the collected plate pairs
			// near the end.
			plateFilter.ConnectionModel = model;
			if (modifiedBeam != null)
			{
				if ((modifiedBeam.ConnectedSide & ConnectedSide.CenterLineX) > 0)
				{
					modifiedBeam = modifiedBeam as BeamSegmentStub;
				}
			}

			// A solid clone of the cutting beam gets its cross-section and coordinate system
			// assigned from the cutting beam. Its plates are replaced by the shell built below, so
			// the cut tools see the shell rather than the beam's own plates.
			var cuttingBeamCloned = new ConnectedBeam(null);
			cuttingBeamCloned.CrossSection = cuttingBeam.CrossSection;
			cuttingBeamCloned.CoordSystem = cuttingBeam.CoordSystem;
			cuttingBeamCloned.BeamType = BeamType.Solid;
			cuttingBeamCloned.Name = "CuttingBeam";

			IConnectedBeam cuttingBeamModified = cuttingBeamCloned;
			// The plane offset is pulled in by 0.00005. For example, an offset of 0.01 becomes
			// 0.00995, and an offset of 0 becomes -0.00005.
			var cutPlaneOffset = offset - 0.00005;

			IPlate cutPlate;
			// A plate cross-section gets a synthesized plate. Its plane is spanned by the beam's Y
			// and Z axes, and its origin is moved back along X by half the thickness. The
			// thickness falls to 0 when the properties are not IBeamProperties. Otherwise the
			// first plate of the cutting beam is used, so First requires at least one.
			if (cuttingBeam != null && cuttingBeam.GetCrossSection()?.CrossSectionType == CrossSectionType.Plate)
			{
				var beamProperties = cuttingBeam.Properties as IBeamProperties;
				var beamThickness = beamProperties?.Thickness ?? 0d;
				var plateMatrix = new Matrix44(cuttingBeam.CoordSystem.AxisY, cuttingBeam.CoordSystem.AxisZ);
				var plateOrigin = new Point3D(cuttingBeam.CoordSystem.Origin);
				var axisX = cuttingBeam.CoordSystem.AxisX;
				var shift = axisX.Normalize;
				shift = shift * (beamThickness * 0.5 * -1d);
				GeomOperation.Add(plateOrigin, shift);
				plateMatrix.Origin = plateOrigin;

				var beamCutPlate = new Plate();
				beamCutPlate.Thickness = beamProperties != null ? beamThickness : 0d;
				var firstPlate = cuttingBeam.Plates.Values.FirstOrDefault();
				beamCutPlate.Material = firstPlate?.Material;
				beamCutPlate.LCS = plateMatrix;
				cutPlate = beamCutPlate;

				// The plate region is the first shape component's geometry, placed into global
				// coordinates by the plate matrix.
				var sectionRegion = GeomOperation.ConvertTo3D(new Region2D(cuttingBeam.GetCrossSection().Shape.Components[0].Geometry));
				GeomOperation.TransformToGCS(plateMatrix, sectionRegion);
				cutPlate.Region = sectionRegion;
			}
			else
			{
				cutPlate = cuttingBeam.Plates.Values.First();
			}

			IPolyLine2D cutOutline2D = GeomOperation.ConvertTo2D(cutPlate.Region.Outline, cutPlate.LCS);
			// The outline is offset in the plate's 2D system with mitred joins as a closed
			// polygon. Only the first resulting polygon is kept.
			IPolyLine2D offsetOutline = new ClipperController(5d, 1e+08, false)
				.Offset(cutOutline2D, cutPlaneOffset, JoinType.jtMiter, EndType.etClosedPolygon, 0d, false, 5d)
				.FirstOrDefault();
			offsetOutline.RemoveShortSegments(1e-06);
			var trimmedRegion = GeomOperation.ConvertTo3D(CutExtensions.TrimRegionAlongLines(new Region2D(offsetOutline), 1e-05));
			GeomOperation.TransformToGCS(cutPlate.LCS, trimmedRegion);
			var trimmedCutPlate = new Plate(cutPlate);
			trimmedCutPlate.Region = trimmedRegion;
			var cutOutline = trimmedRegion.Outline;

			// These shifts move points from the mid-plane to the two faces. A thickness of 0.01
			// gives +0.005 and -0.005 along the normal.
			var upperShift = cutPlate.Normal.ToMediaVector();
			var lowerShift = cutPlate.Normal.ToMediaVector();
			var halfThickness = cutPlate.Thickness * 0.5;
			upperShift.Normalize();
			lowerShift.Normalize();
			upperShift = upperShift * halfThickness;
			lowerShift = lowerShift * -halfThickness;

			Dictionary<int, IPlate> newPlatesDict = new Dictionary<int, IPlate>();

			int i = 1;
			// Each outline segment becomes a rectangular side wall running upperStart, upperEnd,
			// lowerEnd, lowerStart. Keys start at 1 in outline order.
			foreach (var seg in cutOutline.Segments)
			{
				var startPoint = seg.StartPoint;
				var endPoint = seg.EndPoint;
				IPoint3D upperStart = new Point3D(startPoint.X, startPoint.Y, startPoint.Z);
				IPoint3D upperEnd = new Point3D(endPoint.X, endPoint.Y, endPoint.Z);
				IPoint3D lowerStart = new Point3D(startPoint.X, startPoint.Y, startPoint.Z);
				IPoint3D lowerEnd = new Point3D(endPoint.X, endPoint.Y, endPoint.Z);
				GeomOperation.Add(upperStart, ref upperShift);
				GeomOperation.Add(upperEnd, ref upperShift);
				GeomOperation.Add(lowerStart, ref lowerShift);
				GeomOperation.Add(lowerEnd, ref lowerShift);

				var outline1 = new LineSegment3D() { StartPoint = upperStart, EndPoint = upperEnd };
				var outline2 = new LineSegment3D() { StartPoint = upperEnd, EndPoint = lowerEnd };
				var outline3 = new LineSegment3D() { StartPoint = lowerEnd, EndPoint = lowerStart };
				var outline4 = new LineSegment3D() { StartPoint = lowerStart, EndPoint = upperStart };
				var outline = new List<ISegment3D>() { outline1, outline2, outline3, outline4 };
				var polyLine = new PolyLine3D(outline);
				var plate = new Plate(trimmedCutPlate);

				plate.Thickness = 0.0001;

				// The wall's X axis runs along the segment and its Y axis runs from the upper to
				// the lower face. Z is their cross product, so the wall's normal lies in the
				// cutting plate's plane.
				var planeX = GeomOperation.GetDirection(outline1).ToMediaVector();
				planeX.Normalize();
				var planeY = GeomOperation.GetDirection(outline2).ToMediaVector();
				planeY.Normalize();
				var vectorZ = MediaVector3D.CrossProduct(planeX, planeY);
				vectorZ.Normalize();

				Matrix44 cutMatrix = new Matrix44()
				{
					Origin = upperStart,
					AxisX = planeX.ToVector3D(),
					AxisY = planeY.ToVector3D(),
					AxisZ = vectorZ.ToVector3D()
				};

				var plane = new CoordSystemByVector()
				{
					VecX = planeX.ToVector3D(),
					VecY = planeY.ToVector3D(),
					VecZ = vectorZ.ToVector3D()
				};
				var region = new Region3D()
				{
					Outline = polyLine,
					LCS = plane
				};

				plate.Region = region;
				plate.LCS = cutMatrix;
				newPlatesDict.Add(i, plate);
				i += 1;
			}

			// The top and bottom faces are set 0.00005 inside the true faces. With a half
			// thickness of 0.005, they sit at ±0.00495.
			var upperOutline = new PolyLine3D(cutOutline);
			var upperNormal = trimmedCutPlate.Normal.ToMediaVector();
			var lowerNormal = trimmedCutPlate.Normal.ToMediaVector();
			trimmedCutPlate.Refresh();
			upperNormal.Normalize();
			lowerNormal.Normalize();
			upperNormal = upperNormal * (halfThickness - 5e-05);
			lowerNormal = lowerNormal * (-halfThickness + 5e-05);

			GeomOperation.Translate(upperOutline, upperNormal);
			var upperPlane = new CoordSystemByVector()
			{
				VecX = trimmedCutPlate.LCS.AxisX,
				VecY = trimmedCutPlate.LCS.AxisY,
				VecZ = trimmedCutPlate.LCS.AxisZ
			};
			var upperRegion = new Region3D()
			{
				Outline = upperOutline,
				LCS = upperPlane
			};
			var upperPlate = new Plate(trimmedCutPlate);
			upperPlate.Region = upperRegion;
			upperPlate.Thickness = 0.0001;
			// The origin is moved onto the translated outline, so the face's LCS lies in its own
			// plane.
			upperPlate.LCS.Origin = upperOutline[0].StartPoint;
			newPlatesDict.Add(i, upperPlate);

			var lowerOutline = new PolyLine3D(cutOutline);
			GeomOperation.Translate(lowerOutline, lowerNormal);
			var lowerPlane = new CoordSystemByVector()
			{
				VecX = trimmedCutPlate.LCS.AxisX,
				VecY = trimmedCutPlate.LCS.AxisY,
				VecZ = trimmedCutPlate.LCS.AxisZ
			};
			var lowerRegion = new Region3D()
			{
				Outline = lowerOutline,
				LCS = lowerPlane
			};
			var lowerPlate = new Plate(trimmedCutPlate);
			lowerPlate.Region = lowerRegion;
			lowerPlate.Thickness = 0.0001;
			lowerPlate.LCS.Origin = lowerOutline[0].StartPoint;
			newPlatesDict.Add(++i, lowerPlate);

			// The shell replaces the clone's plates before any target plate is cut against it.
			cuttingBeamModified.Plates = newPlatesDict;

			var newPlatesCount = modifiedPlates.Length;
			var cutSegments = new List<CutSegment>(newPlatesCount);
			var bb = new ClipperController(5d, 1e+08, false);
			bb.ClipDecimal = false;
			var newPlatesMatchingContour = new List<(IPlate, IPlate)>();
			for (int indexOfPlate = 0; indexOfPlate < newPlatesCount; indexOfPlate++)
			{
				var cutState = new PlateCutState();
				cutState.TargetPlate = modifiedPlates[indexOfPlate];
				// newPlatesMatchingContour is shared across iterations, so the pairs collected for
				// earlier plates stay in it for later steps.
				CutExtensions.CutOutlineOfPlate(model, cutSegments, bb, modifiedBeam, cuttingBeamModified, cutState.TargetPlate,
					cutMethod, ref newPlatesMatchingContour, offset, 1e-05);
				// The projection copy keeps the outline-cut geometry from before CutPlate.
				// Openings are then split against that geometry.
				cutState.ProjectionPlate = new Plate(cutState.TargetPlate);
				CutPlate(cutState.TargetPlate);

				// A default tuple has a null Item1, so CutPlate is skipped when no pair matches.
				var matchingPair = newPlatesMatchingContour.FirstOrDefault(cutState.IsSecondPlateMatch);
				var pairedPlate = matchingPair.Item1;
				if (pairedPlate != null)
				{
					CutPlate(pairedPlate);
				}

				// This sequence is lazy and is passed by ref, so SplitPolylineAtSegments may
				// consume or replace it across openings.
				IEnumerable<ISegment2D> openingCutSegments = cutState.ProjectionPlate.Region.Openings.SelectMany(cutState.ProjectSegmentsTo2D);
				// The index loop runs over a snapshot of Openings because the loop body swaps
				// openings in and out of that collection.
				var originalOpenings = cutState.TargetPlate.Region.Openings.ToList();
				for (int openingIndex = 0; openingIndex < originalOpenings.Count; openingIndex++)
				{
					var opening = originalOpenings[openingIndex];
					IPolyLine2D opening2D = GeomOperation.ConvertTo2D(opening, cutState.TargetPlate.LCS);
					// An opening is replaced only when it was split. It is simplified, then mapped
					// back into 3D through the target plate's LCS.
					if (SplitPolylineAtSegments(ref opening2D, ref openingCutSegments))
					{
						opening2D.Simplify(1e-06);
						var newOpening = GeomOperation.ConvertTo3D(opening2D);
						GeomOperation.TransformToGCS(cutState.TargetPlate.LCS, newOpening);
						cutState.TargetPlate.Region.RemoveOpening(opening);
						cutState.TargetPlate.Region.AddOpening(newOpening);
					}
				}
			}

			var platesToRemove = new List<IPlate>();
			// Removal tests use the untrimmed cutting plate. Its outline is shifted onto the top
			// and bottom faces to act as boundaries.
			var cutPlateOutline = cutPlate.Region.Outline;
			var upperBoundary = new PolyLine3D(cutPlateOutline);
			var lowerBoundary = new PolyLine3D(cutPlateOutline);
			GeomOperation.Translate(upperBoundary, upperShift);
			GeomOperation.Translate(lowerBoundary, lowerShift);
			var topSurface = cutPlate.TopSurface;
			var bottomSurface = cutPlate.BottomSurface;
			var cutDirection = cutPlate.Normal.ToMediaVector();

			var beamPlates = modifiedBeam?.Plates?.Values.ToList();
			for (int plateIndex = 0; plateIndex < beamPlates?.Count; plateIndex++)
			{
				var beamPlate = beamPlates[plateIndex];
				// Union drops points that repeat between start and end points under the point
				// type's equality.
				var outlinePoints = beamPlate.Region.Outline.Segments.Select(segment => segment.StartPoint)
					.Union(beamPlate.Region.Outline.Segments.Select(segment => segment.EndPoint))
					.ToList();
				// Plates whose outline has no area are removed without the point test.
				if (GeomOperation.ConvertTo2D(beamPlate.Region.Outline, beamPlate.LCS).Area.IsZero(1e-07))
				{
					platesToRemove.Add(beamPlate);
				}
				else
				{
					foreach (var point in outlinePoints)
					{
						// Each outline point is projected along the cutting normal onto both
						// surfaces of the cutting plate. The hits must fall inside the matching
						// face boundary.
						var line = new StraightLine() { Direction = cutDirection, Point = point.ToMediaPoint() };
						var bottomIntersection = bottomSurface.GetIntersection(ref line);
						var topIntersection = topSurface.GetIntersection(ref line);
						var bottomResult = GeomOperation.GetPointPosition(lowerBoundary, bottomIntersection.ToIPoint3D(), AbsPointPositionTolerance, 0.0001, false);
						var topResult = GeomOperation.GetPointPosition(upperBoundary, topIntersection.ToIPoint3D(), AbsPointPositionTolerance, 0.0001, false);
						bool isOnBottom = bottomResult == IntersectionResults.Inside;
						bool isOnTop = topResult == IntersectionResults.Inside;
						if (isOnBottom && isOnTop)
						{
							var toBottom = new Vector3D(point, bottomIntersection.ToIPoint3D());
							var toTop = new Vector3D(point, topIntersection.ToIPoint3D());
							double bottomDistance = toBottom.Magnitude;
							double topDistance = toTop.Magnitude;
							if (!bottomDistance.IsZero(1e-06) && !topDistance.IsZero(1e-06))
							{
								toBottom = toBottom.Normalize;
								toTop = toTop.Normalize;
								// A negative dot product means the two surface hits lie on
								// opposite sides of the point, so the point is between the faces.
								// A point at mid-thickness, for example, gives -1. One such point
								// is enough to remove the plate.
								if (GeomOperation.DotProduct(toBottom, toTop).IsLesser(0d, 1e-10))
								{
									platesToRemove.Add(beamPlate);
									break;
								}
							}
						}
					}
				}
			}

			// Only pairs accepted by the filter get edge types set and then go through edge-type
			// removal, in that order.
			var newPlatesMatchingContourFiltered = newPlatesMatchingContour.Where(plateFilter.IsPairedPlate).ToList();
			newPlatesMatchingContourFiltered.SetEdgeTypesOfNewPlate(model, context, modifiedBeam);
			newPlatesMatchingContourFiltered.RemovePlatesByEdgeType(model, context, modifiedBeam);

			if (platesToRemove.Count > 0)
			{
				// Each plate is unlinked from the model's references, the beam's dictionary (by
				// Id), the model (by ModelId) and the beam. Then its welds are removed.
				foreach (var plateToRemove in platesToRemove)
				{
					var weldFilter = new WeldPlateFilter();
					weldFilter.WeldPlate = plateToRemove;
					model.RemovePlateReferences(weldFilter.WeldPlate);
					modifiedBeam.Plates.Remove(weldFilter.WeldPlate.Id);
					model.Plates.Remove(weldFilter.WeldPlate.ModelId);
					modifiedBeam.RemovePlate(weldFilter.WeldPlate, true);
					// The welds are listed into a snapshot first because RemoveWeld changes the
					// collection being filtered.
					var plateWelds = modifiedBeam.Welds.Values.Where(weldFilter.ContainsPlateWeld).ToList();
					for (int weldIndex = 0; weldIndex < plateWelds?.Count; weldIndex++)
					{
						modifiedBeam.RemoveWeld(plateWelds[weldIndex]);
					}
				}
			}

			// The plates are re-read after removal so that deleted plates are not cut again.
			beamPlates = modifiedBeam?.Plates?.Values.ToList();
			for (int plateIndex = 0; plateIndex < beamPlates?.Count; plateIndex++)
			{
				var beamPlate = beamPlates[plateIndex];
				PlateOpeningCommand.CutSurfaceByVectors(modifiedBeam, beamPlate.Name, beamPlate.Region, 1e-05);
			}

			// Numbering and validation run after all removals. Unused paired plates are deleted
			// only after that.
			ConnectedBeamTools.NumberPlatesByType(modifiedBeam);
			model.ValidateAndSetActive(context, modifiedBeam);
			newPlatesMatchingContourFiltered.DeleteUnusedPlates(model, modifiedBeam);
		}
	}
}
