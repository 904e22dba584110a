/*
 * Creates fillet welds between two plates, or between a connected beam and a plate, and sets each
 * weld's global and local line. Plate-plate welds take their lines from the primary plate's
 * contour. The segments are chosen either by the caller or by searching the secondary plate's
 * bottom face, then its top face, then its mid plane. Each line can be cut to the secondary
 * plate's outline. Beam-plate welds come from a 2D polygon intersection of the beam outline with
 * the plate region, built with Clipper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.GraphicModel;
using CI.Geometry3D;
using CI.Geometry2D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Commands
{
	public static partial class WeldTools
	{
		/// <summary>
		/// Returns an empty array when there is no weld data, the weld type is None or there is no
		/// secondary plate, and also for parallel plates that do not touch face to face.
		/// </summary>
		internal static IList<IWeld> CreatePlatePlateWelds(
		  IScriptExecutionContext context,
		  IConnectionModel connectionModel,
		  IPlate platePrimary,
		  IPlate plateSecondary,
		  IWeldDataParam weldDataParam,
		  IList<int> selectedSegmentIds = null,
		  bool clipToPlate = false)
		{
			if (weldDataParam == null || weldDataParam.WeldType == WeldTypeCode.None || plateSecondary == null)
				return new IWeld[0];

			if (platePrimary.IsParallel(plateSecondary, 1.7453292519057202E-05))
			{
				// This AngleBetween call is used as a signed distance from the primary plane to
				// the secondary plane, and its value scales the shift below.
				var planeDistance = platePrimary.Plane.AngleBetween(new Point3D(plateSecondary.Plane.PointOnPlane));

				// Parallel plates are welded only when they touch face to face. With thicknesses
				// 10 and 20, the planes must be 15 apart, within 0.005.
				if (Math.Abs(planeDistance).Approximately(platePrimary.Thickness / 2d + plateSecondary.Thickness / 2d, 5d / 1000d))
				{
					var weldLine = platePrimary.Contour.Polyline3D();
					var numSegments = weldLine.SegmentsCount();

					// With no selection, every contour segment gets a weld. Selected ids at or
					// above the segment count are skipped.
					var selectedSegmentIdsArray = selectedSegmentIds ?? Enumerable.Range(0, numSegments).ToArray();

					// Moves each local line by the full plane gap to give its global line.
					var zAxis = planeDistance * platePrimary.Face.GetNormal();

					var weldResult = new List<IWeld>(selectedSegmentIdsArray.Count);

					foreach (var numSegment in selectedSegmentIdsArray)
					{
						if (numSegment < numSegments)
						{
							var weld = WeldCreator.CreateFilletWeld(connectionModel.GetConnection(),
							  context, plateSecondary, platePrimary, weldDataParam);

							WeldGeometry weldGeometry = new WeldGeometry();

							weld.SetGeometry(weldGeometry);

							var weldLine3D = new PolyLine3D(new ISegment3D[] { weldLine[numSegment] });

							var weldLoc = new PolyLine3D(weldLine3D);

							weldLoc.TransformBy(zAxis);

							weldGeometry.SetGlobalLine(weldLoc);
							weldGeometry.SetLocalLine(weldLine3D);
							weldResult.Add(weld);
						}
					}

					return weldResult;
				}
			}
			else
			{
				IPolyLine3D weldCurve;
				Vector3D? side = null;
				// A caller's selection skips the face search, so side stays null and each
				// segment's offset comes from ComputePlateOffset.
				if (selectedSegmentIds != null)
				{
					weldCurve = new PolyLine3D();
					var platePrimaryCurve = platePrimary.Contour.Polyline3D();
					foreach (var selectedSegmentId in selectedSegmentIds)
						weldCurve.Add(platePrimaryCurve[selectedSegmentId]);
				}
				else
				{
					// The faces are tried in order: bottom (mode -1), top (mode 1), then mid plane
					// (mode 0). A face counts as failed when it has no segment on it or when
					// trimming leaves nothing.
					short mode = -1;
					weldCurve = GetSegmentsOnPlane(platePrimary.Contour.Polyline3D(), plateSecondary.BottomFace);

					TrimPolyLineToPlate(ref weldCurve, plateSecondary, clipToPlate);
					if (weldCurve == null)
					{
						weldCurve = GetSegmentsOnPlane(platePrimary.Contour.Polyline3D(), plateSecondary.TopFace);
						TrimPolyLineToPlate(ref weldCurve, plateSecondary, clipToPlate);
						mode = 1;

						if (weldCurve == null)
						{
							weldCurve = GetSegmentsOnPlane(platePrimary.Contour.Polyline3D(), plateSecondary.Plane);
							TrimPolyLineToPlate(ref weldCurve, plateSecondary, clipToPlate);
							mode = 0;
						}
					}
					// The mode picks a half-thickness shift along the normal. For thickness 12,
					// mode -1 gives -6, mode 1 gives +6 and mode 0 gives zero.
					side = plateSecondary.Face.GetNormal() * (mode * plateSecondary.Thickness / 2d);
				}
				// When no face yields a curve, the method falls through to the empty array.
				if (weldCurve != null)
				{
					var result = new List<IWeld>(weldCurve.Segments.Count);
					// Each segment becomes its own weld, holding its unshifted segment as the
					// local line and the shifted copy as the global line.
					foreach (var segment in weldCurve.Segments())
					{
						var weld = WeldCreator.CreateFilletWeld(connectionModel.GetConnection(),
						  context, plateSecondary, platePrimary, weldDataParam);

						WeldGeometry weldGeometry = new WeldGeometry();

						weld.SetGeometry(weldGeometry);

						var weldCurveSegment = new PolyLine3D(new ISegment3D[] { segment });

						var weldLoc = new PolyLine3D(weldCurveSegment);

						var sideVector = side.HasValue ? side.Value : ComputePlateOffset(segment, plateSecondary);
						weldLoc.TransformBy(sideVector);

						weldGeometry.SetGlobalLine(weldLoc);
						weldGeometry.SetLocalLine(weldCurveSegment);

						result.Add(weld);
					}
					return result;

				}
			}

			return new IWeld[0];


		}

		internal static IList<IWeld> CreateBeamPlateWelds(
		  IScriptExecutionContext context,
		  IConnectionModel connectionModel,
		  IConnectedBeam connectedBeam,
		  IPlate plate,
		  IWeldDataParam weldDataParam)
		{
			if (weldDataParam == null || weldDataParam.WeldType == WeldTypeCode.None)
				return new IWeld[0];

			// Both outlines are taken into the plate face's 2D system so that Clipper can
			// intersect them, and each polygon it returns becomes one weld.
			var plateRegion = GeometryTools.GetPolygon2DFromPlate(plate.Contour, plate.Face);
			var beamPolyline = connectedBeam.Contour.GetPolyLine2D(plate.Face);

			ClipperController clipperController = new ClipperController(5, 100000000, false);

			clipperController.AddPath(plateRegion, ClipperLib.PolyType.ptClip);
			clipperController.AddPath(beamPolyline, ClipperLib.PolyType.ptSubject);

			var welds = clipperController.Intersect().ToArray();

			if (!welds.Any())
				return new IWeld[0];

			// A beam whose first contour point lies on the plate plane, within 1E-09, is marked as
			// a center-line weld.
			bool isCenterWeld = plate.Plane.AngleBetween(connectedBeam.Contour[0].P1).Approximately(1E-09);

			var zShift = plate.Plane.AngleBetween(connectedBeam.Contour[0].P1);
			var shift = plate.Plane.Normal * zShift;

			var result = new List<IWeld>(welds.Length);

			foreach (var weldPolygon2D in welds)
			{
				var weld = WeldCreator.CreateFilletWeld(connectionModel.GetConnection(), context, plate, connectedBeam as IWeldable, weldDataParam);

				WeldGeometry weldGeometry = new WeldGeometry();
				weld.SetGeometry(weldGeometry);

				// if center weld define special type
				if (isCenterWeld)
					weld.SetLinePlacement(WeldLinePlacemet.JL35_CenterLine);

				var contour3D = GeometryTools.PolygonToPolyLine(weldPolygon2D, plate.Face);

				PolyLine3D pl3D = new PolyLine3D(contour3D);

				pl3D.TransformBy(shift);

				// Here the unshifted contour on the plate face is the global line, and the copy
				// shifted to the beam's level is the local line.
				weldGeometry.SetGlobalLine(contour3D);

				weldGeometry.SetLocalLine(pl3D);

				result.Add(weld);
			}

			return result;
		}

		/// <summary>
		/// Only line segments are considered. A segment is kept when both endpoint distances to the
		/// plane agree within 2E-3 and d1 passes Approximately(2E-3). Returns null instead of an
		/// empty polyline, and the face search above uses that null to try the next plane.
		/// </summary>
		private static IPolyLine3D GetSegmentsOnPlane(IPolyLine3D weld, Plane3D plane)
		{
			var selectedValidSegments = new List<ISegment3D>();

			foreach (var segment in weld.Segments())
			{
				if (segment is ILineSegment3D)
				{
					var d1 = plane.AngleBetween(segment.P1);
					var d2 = plane.AngleBetween(segment.P2);
					if (d1.Approximately(d2, 2E-3))
					{
						if (d1.Approximately(2E-3))
							selectedValidSegments.Add(segment);
					}
				}
			}

			if (System.Linq.Enumerable.Any(selectedValidSegments))
			{
				return new PolyLine3D(selectedValidSegments);
			}

			return null;
		}

		/// <summary>
		/// Reuses the weld's parent when it is a weld data parameter, otherwise builds a new one
		/// from the weld's material, throat thickness and weld type.
		/// </summary>
		private static IWeldDataParam GetOrCreateWeldData(IWeld weld)
		{
			if (!(weld.Parent is IWeldDataParam parameters))
			{
				parameters = new WeldDataParam();
				parameters.Material = weld.Material();
				parameters.FilletThroatThickness = weld.FilletThroatThickness == null
				  ? (double?)null
				  : weld.FilletThroatThickness.Value;
				parameters.WeldType = weld.WeldType;
			}

			return parameters;
		}

		/// <summary>
		/// Does nothing unless clipToPlate is set and the curve is not null. A curve inside the
		/// plate is kept, one on its edge becomes null, and others are clipped to the plate.
		/// </summary>
		private static void TrimPolyLineToPlate(
		  ref IPolyLine3D weld, IPlate plateSecondary, bool clipToPlate)
		{
			if (clipToPlate)
			{
				if (weld != null)
				{
					var plateRegion = GeometryTools.GetPolygon2DFromPlate(plateSecondary.Contour, plateSecondary.Face);
					var transformedWeld = weld.GetPolyLine2D(plateSecondary.Face);

					var controller = new PointInsideRegion2D(plateRegion).Check(transformedWeld, 1E-12);

					if (controller == PointInsideRegion2D.Result.Inside)
					{
						return;
					}

					if (controller == PointInsideRegion2D.Result.IsOnEdge)
					{
						weld = null;
						return;
					}

					var clippingController = new ClipperController(5, 100000000, false);
					clippingController.AddPath(plateRegion, ClipperLib.PolyType.ptClip);
					clippingController.AddPath(transformedWeld, ClipperLib.PolyType.ptSubject);
					var result = clippingController.Intersection().ToArray();

					if (System.Linq.Enumerable.Any(result))
					{
						// Only the first clipped piece is kept, lifted back onto the secondary
						// plate's face.
						weld = result[0].Outline.Polyline3D(plateSecondary.Face);
					}
					else
					{
						weld = null;
					}
				}
			}

			return;
		}
	}
}
