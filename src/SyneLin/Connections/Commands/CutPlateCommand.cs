/*
 * Cuts, notches or welds a plate against another plate or a member in a connection model.
 * ExecuteCommand checks the parameters, refreshes beam surfaces and picks the cutting plane. It
 * then dispatches on the plate adjustment type: a plain cut through the shared cut helpers, a
 * notch through ApplyNotch, or fillet welds along the line where the plate outline meets the
 * cutting plate's mid-plane. ApplyNotch subtracts a strip around the cutting plate from the plate
 * region in the plate's LCS and tidies the pieces with CorrectRegion. It then reshapes the plate
 * or splits it into two plates, adds welds chosen by GetWeldData and renumbers the member's
 * plates.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.PresentationStrategy;
using CI.Math;
using ConDesignProposalData;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using static ClipperLib.Clipper;
using static ConDesignProposer.NeedNotchTool.NeedNotchCalculator;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// The fixed GUID attribute ties a constant identifier to this command type.
	/// </summary>
	[System.Runtime.InteropServices.Guid("D0873661-DD20-4AA0-BBE9-370DF692CAAA")]
	public class CutPlateCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Length tolerance for parallel checks, intersections and region cleanup throughout the
		/// class.
		/// </summary>
		private const double DBL_EPSILON = 1E-06;
		/// <summary>
		/// Tolerance for treating an intersection parameter returned in ApplyNotch as zero.
		/// </summary>
		private const double EPS = 3E-06;
		/// <summary>
		/// Initializes a new instance of the <see cref="CutPlateCommand"/> class.
		/// </summary>
		public CutPlateCommand() : base()
		{
		}

		/// <summary>
		/// Executes commnad.
		/// </summary>
		/// <param name="context">Script execution context.</param>
		/// <param name="param">Command parameters.</param>
		/// <param name="model">Model.</param>
		/// <returns>Result of command.</returns>
		public override object? ExecuteCommand(IScriptExecutionContext context, object? param, IConnectionModel model)
		{
			// Only ICutPlateParam is accepted; any other type or a null param fails with
			// cde_CommandCannotBeRun.
			if (!(param is ICutPlateParam cutPlateParam))
				throw new ArgumentException(Messages.cde_CommandCannotBeRun);
			if (cutPlateParam.ModifiedPlate == null)
				throw new Exception(Messages.se_NullInput);
			bool notch = false;
			Plane3D? planeOffBeam = null;
			// The modified plate's beam surfaces are refreshed before any plane or outline is read
			// from them.
			if (cutPlateParam.ModifiedPlate.Assembly is IConnectedBeam connectedBeam1)
				ConnectedBeamTools.UpdateBeamSurfaces(connectedBeam1);
			// Without a cutting plate the cut is made against the cutting member, and notch
			// records that the cutting plane comes from the member rather than from a plate.
			if (cutPlateParam.CuttingPlate == null)
			{
				if (cutPlateParam.CuttingMember == null)
					throw new Exception(Messages.se_NullInput);
				ConnectedBeamTools.UpdateBeamSurfaces(cutPlateParam.CuttingMember);
				notch = true;
			}
			else
			{
				// A plate cannot be cut by another plate of the same parent connection item.
				if (cutPlateParam.CuttingPlate.ParentItem == cutPlateParam.ModifiedPlate.ParentItem)
					throw new Exception(Messages.cde_SameParentConnectionItem);
				if (cutPlateParam.CuttingPlate.Assembly is IConnectedBeam connectedBeam2)
					ConnectedBeamTools.UpdateBeamSurfaces(connectedBeam2);
			}

			if (notch)
			{
				var cs = cutPlateParam.CuttingMember;
				// In the member case the cutting plane comes from GetOffBeamPlane at the point of
				// the member's surface.
				planeOffBeam = GetOffBeamPlane(cs, cs.GetSurface().Point);
			}
			else
			{
				// This helper plane passes through the cutting plate's LCS origin with the LCS Z
				// axis as normal; the sign of the upper surface point against it tells which side
				// the upper surface lies on.
				var plateOffBeamPlane = new Plane3D(cutPlateParam.CuttingPlate.LCS.Origin.ToMediaPoint(), cutPlateParam.CuttingPlate.LCS.AxisZ.ToMediaVector());
				WM.Point3D pdd = cutPlateParam.CuttingPlate.UpperSurface.PointOnPlane;
				// Explicit UpperSide and LowerSide always pick their own surface; any other side
				// value picks the lower surface when the upper surface lies on the positive Z
				// side, and the upper surface otherwise.
				if (plateOffBeamPlane.GetSignedDistance(ref pdd) > 0)
				{
					if (cutPlateParam.Side == PlateSideCode.UpperSide)
						planeOffBeam = cutPlateParam.CuttingPlate.UpperSurface;
					else
						planeOffBeam = cutPlateParam.CuttingPlate.LowerSurface;
				}
				else
				{
					if (cutPlateParam.Side == PlateSideCode.LowerSide)
						planeOffBeam = cutPlateParam.CuttingPlate.LowerSurface;
					else
						planeOffBeam = cutPlateParam.CuttingPlate.UpperSurface;
				}
			}

			if (cutPlateParam.PlateAdjustment == PlateAdjustmentType.None) //cut
			{
				// Cutting by a member's surface goes through the shared connected-plate cut, and
				// the member's plate cuts are then refreshed; every other plain cut uses the
				// chosen plane.
				if (notch && cutPlateParam.Method == CutMethod.Surface)
				{
					IPlate[] platesToCut = new IPlate[] { cutPlateParam.ModifiedPlate };
					CutCommand.CutConnectedPlates(model, context, cutPlateParam.ModifiedMember, platesToCut, cutPlateParam.CuttingMember,
						cutPlateParam.Offset, cutPlateParam.Weld, cutPlateParam.Weld, cutPlateParam.Method, 0.000002, PlateSideCode.Default);
					CutCommand.UpdatePlatesCut(model, cutPlateParam.ModifiedMember);
				}
				else
				{
					if (cutPlateParam.ModifiedMember != null && !cutPlateParam.ModifiedMember.IsCurved())
					{
						// For a straight, ended member, a plane whose normal is perpendicular to
						// the member axis (dot product within 0.01 of zero, e.g. 0.004) is
						// rejected with an error naming the member.
						if (cutPlateParam.ModifiedMember.IsEnded() &&
							MathTools.IsZero(WM.Vector3D.DotProduct(planeOffBeam.Normal, cutPlateParam.ModifiedMember.Axis.Direction.ToMediaVector()), 0.01))
						{
							throw new Exception(string.Format(Data.Tools.Messages.CutDistanceEqualsToPlateThickness, cutPlateParam.ModifiedMember.Name));
						}
					}

					// The weld side is passed as an index: 1 for LowerSide, 0 for any other value.
					CutCommand.CutPlateUsingPlane(context, model, planeOffBeam, cutPlateParam.ModifiedPlate, cutPlateParam.ModifiedMember, cutPlateParam.Offset, cutPlateParam.Weld, cutPlateParam.WeldSide == PlateSideCode.LowerSide ? 1 : 0);
				}
			}
			else if (cutPlateParam.PlateAdjustment == PlateAdjustmentType.Notch) //notch
			{
				// A notch needs a cutting plate. ApplyNotch gets no connected beam here, so its
				// single-piece branch does not set the welds' connected beam.
				if (cutPlateParam.CuttingPlate == null)
					throw new Exception(Messages.se_NullInput);
				ApplyNotch(context, model, cutPlateParam, null);
			}
			else if (cutPlateParam.PlateAdjustment == PlateAdjustmentType.OnlyWeld)
			{
				// Welds alone are refused when the plates are parallel, i.e. when the absolute dot
				// product of their mid-plane normals is 1 within DBL_EPSILON.
				if (MathTools.EqualsTol(Math.Abs(WM.Vector3D.DotProduct(cutPlateParam.CuttingPlate.CenterPlane.Normal, cutPlateParam.ModifiedPlate.CenterPlane.Normal)), 1d, DBL_EPSILON))
					throw new Exception(Messages.ce_OnlyWeldAvailable);
				// The modified plate's outline is intersected with the cutting plate's mid-plane;
				// a null list skips weld creation and an empty one returns null.
				List<ILineSegment3D> lineSegment3Ds = PlaneIntersection3D.GetIntersectionLine(cutPlateParam.ModifiedPlate.Region.Outline.Segments, cutPlateParam.CuttingPlate.CenterPlane, DBL_EPSILON);
				if (lineSegment3Ds != null)
				{
					if (lineSegment3Ds.Count <= 0)
						return null;
					// Each segment is paired with the absolute distance of its start point from
					// the cutting plate's mid-plane, and the pairs are sorted ascending with a
					// 1e-4 tolerance.
					List<Tuple<double, ISegment3D>> tupleList = new List<Tuple<double, ISegment3D>>(lineSegment3Ds.Count);
					PlateSurface upperSurface = cutPlateParam.CuttingPlate.CenterPlane;
					foreach (ILineSegment3D lineSegment in lineSegment3Ds)
						tupleList.Add(new Tuple<double, ISegment3D>(Math.Abs(upperSurface.SignedDistanceFromPointToPlane(lineSegment.StartPoint)), lineSegment));
					tupleList.Sort((first, second) =>
					{
						if (MathTools.IsLesser(first.Item1, second.Item1, 0.0001))
							return -1;
						if (MathTools.IsGreater(first.Item1, second.Item1, 0.0001))
							return 1;
						return 0;
					});
					// Only the segments sharing the smallest distance get welds. With distances 0,
					// 0.00005 and 0.02 the first two do, and the loop stops at the third. The list
					// holds at least one entry here, so the initializer's read of entry 0 is in
					// range.
					int index = 0;
					for (double num = tupleList[index].Item1; index < tupleList.Count && MathTools.EqualsTol(num, tupleList[index].Item1, 0.0001); ++index)
					{
						// Moving by minus the signed distance along the normal brings the segment
						// start onto the mid-plane; a signed distance of 0.003 moves it by -0.003.
						// The moved copy is the weld line, and the unmoved segment is kept as the
						// fictive line.
						WM.Vector3D vector3D = -1.0 * upperSurface.SignedDistanceFromPointToPlane(tupleList[index].Item2.StartPoint) * upperSurface.Normal;
						SyneLin.Connections.Model.IWeld weld = model.Factory.CreateFillet(context, cutPlateParam.CuttingPlate, cutPlateParam.ModifiedPlate, cutPlateParam.Weld);
						SyneLin.Connections.Model.WeldGeometry weldGeometry1 = new SyneLin.Connections.Model.WeldGeometry();
						PolyLine3D polyLine31 = new PolyLine3D();
						polyLine31.Add(tupleList[index].Item2);
						PolyLine3D movedPolyLine = new PolyLine3D(polyLine31);
						movedPolyLine.MoveTo(vector3D);
						weldGeometry1.PolyLine3D = movedPolyLine;
						weldGeometry1.FictivePolyLine3D = polyLine31;
						weld.Geometry = weldGeometry1;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Removes a strip around the cutting plate from the modified plate. One remaining piece
		/// reshapes the plate; two pieces keep the first in the plate and put the second in a new
		/// plate. Welds to the cutting plate follow the new edges.
		/// </summary>
		internal static void ApplyNotch(IScriptExecutionContext context, SyneLin.Connections.Model.IConnectionModel model, ICutPlateParam cutPlateParam, SyneLin.Connections.Model.IConnectedBeam? connectedBeam = null)
		{
			IPlate plate = cutPlateParam.ModifiedPlate;
			IRegion3D flangesAndPlateIntersection = plate.Region;
			IPlate beamPlate = cutPlateParam.CuttingPlate;
			IRegion3D beamPlateMidlineFlangesRegion = beamPlate.Region;
			// Half the cutting plate's thickness plus the offset, along its normal; thickness 0.02
			// and offset 0.005 give 0.015 to each side, so the strip is 0.03 wide.
			WM.Vector3D ax = beamPlate.CenterPlane.Normal * (beamPlate.Thickness / 2d + cutPlateParam.Offset);
			Polygon3D beamPlatePolygon = new Polygon3D(beamPlateMidlineFlangesRegion.Outline);
			Polygon3D beamPlateMidlineFlange = new Polygon3D(beamPlatePolygon);
			Polygon3D beamPlateMidlineFlange2 = new Polygon3D(beamPlatePolygon);
			beamPlateMidlineFlange.Translate(ax);
			beamPlateMidlineFlange2.Translate(-ax);
			// The cutting plate outline, moved to each side, is intersected with the modified
			// plate's mid-plane. Each line bounds the strip on one side, and nothing is cut if
			// either side gives no line.
			List<Line3D> lineSegment3dList1 = GeomOperation.Intersect(beamPlateMidlineFlange, plate.CenterPlane);
			List<Line3D> lineSegment3dList2 = GeomOperation.Intersect(beamPlateMidlineFlange2, plate.CenterPlane);
			if (lineSegment3dList1.Count == 0 || lineSegment3dList2.Count == 0)
				return;

			IRegion2D plateRegion = GeomOperation.ToRegion2D(flangesAndPlateIntersection, plate.LCS);
			List<Polygon3D> notchPolygons = new List<Polygon3D>(lineSegment3dList1.Count);
			// The point-inside test is built only when a boundary line first needs it, then
			// reused.
			Lazy<PointInsideRegion2D> lazy = new Lazy<PointInsideRegion2D>(() => plateRegion.CreatePointInside());
			// Lines from the two sides are paired by index; extra lines on the longer side are
			// ignored.
			for (int index = 0; index < Math.Min(lineSegment3dList1.Count, lineSegment3dList2.Count); ++index)
			{
				Line3D ilineSegment3D1 = lineSegment3dList1[index];
				Line3D ilineSegment3D2 = lineSegment3dList2[index];
				StraightLine straightLine1 = ilineSegment3D1.ToStraightLine();
				StraightLine straightLine2 = ilineSegment3D2.ToStraightLine();
				ISegment3D segment3D1 = PlaneIntersection3D.GetIntersection(plate.Region.Outline.Segments, straightLine1, out double intersectionParameter1, DBL_EPSILON);
				ISegment3D segment3D2 = PlaneIntersection3D.GetIntersection(plate.Region.Outline.Segments, straightLine2, out double intersectionParameter2, DBL_EPSILON);
				bool flag1 = true;
				bool flag2 = true;
				// When the line's intersection parameter is zero, the line counts as touching the
				// outline only if one of its end points lies on the hit outline segment within
				// 1e-4; otherwise flag1 turns false.
				if (MathTools.IsZero(intersectionParameter1, EPS))
				{
					double intersectionParameter3 = 0.0;
					double intersectionParameter4 = 0.0;
					bool intersection1 = DaPoint3DTools.GetIntersection(segment3D1, (Point3D)ilineSegment3D1.P1, out intersectionParameter3, 0.0001, 0.0001, false);
					bool intersection2 = DaPoint3DTools.GetIntersection(segment3D1, (Point3D)ilineSegment3D1.P2, out intersectionParameter4, 0.0001, 0.0001, false);
					if (!intersection1 && !intersection2)
						flag1 = false;
				}
				if (MathTools.IsZero(intersectionParameter2, EPS))
				{
					double intersectionParameter5 = 0.0;
					double intersectionParameter6 = 0.0;
					bool intersection3 = DaPoint3DTools.GetIntersection(segment3D2, (Point3D)ilineSegment3D2.P1, out intersectionParameter5, 0.0001, 0.0001, false);
					bool intersection4 = DaPoint3DTools.GetIntersection(segment3D2, (Point3D)ilineSegment3D2.P2, out intersectionParameter6, 0.0001, 0.0001, false);
					if (!intersection3 && !intersection4)
						flag2 = false;
				}
				bool flag3 = false;
				// If the first line touches the outline and an end point of the opposite line lies
				// inside the plate region, the first line is pushed a further ax away from the
				// cutting plate.
				if (MathTools.IsZero(intersectionParameter1, EPS) & flag1)
				{
					flag3 = true;
					PointInsideRegion2D pointInsideRegion2D = lazy.Value;
					WM.Point3D localPoint1 = plate.LCS.TransformToLCS(ilineSegment3D2.P1);
					WM.Point3D localPoint2 = plate.LCS.TransformToLCS(ilineSegment3D2.P2);
					System.Windows.Point point1 = new System.Windows.Point(localPoint1.X, localPoint1.Y);
					System.Windows.Point point2 = new System.Windows.Point(localPoint2.X, localPoint2.Y);
					if (pointInsideRegion2D.Contains(ref point1, 1E-12) || pointInsideRegion2D.Contains(ref point2, 1E-12))
					{
						ilineSegment3D1.P1 = ilineSegment3D1.P1 + ax;
						ilineSegment3D1.P2 = ilineSegment3D1.P2 + ax;
					}
				}
				bool flag4 = false;
				// Same rule for the second line, which is pushed by -ax.
				if (MathTools.IsZero(intersectionParameter2, EPS) & flag2)
				{
					flag4 = true;
					PointInsideRegion2D pointInsideRegion2D = lazy.Value;
					WM.Point3D localPoint3 = plate.LCS.TransformToLCS(ilineSegment3D1.P1);
					WM.Point3D localPoint4 = plate.LCS.TransformToLCS(ilineSegment3D1.P2);
					System.Windows.Point point3 = new System.Windows.Point(localPoint3.X, localPoint3.Y);
					System.Windows.Point point4 = new System.Windows.Point(localPoint4.X, localPoint4.Y);
					if (pointInsideRegion2D.Contains(ref point3, 1E-12) || pointInsideRegion2D.Contains(ref point4, 1E-12))
					{
						ilineSegment3D2.P1 = ilineSegment3D2.P1 - ax;
						ilineSegment3D2.P2 = ilineSegment3D2.P2 - ax;
					}
				}

				// A pair whose lines both touch the outline adds no strip. Any other pair forms a
				// closed quadrilateral: P1 and P2 of the first line, P2 and P1 of the second, then
				// the first point again.
				if (!(flag4 & flag3))
				{
					Polygon3D newLoop = new Polygon3D(4);
					newLoop.Add(ilineSegment3D1.P1);
					newLoop.Add(ilineSegment3D1.P2);
					newLoop.Add(ilineSegment3D2.P2);
					newLoop.Add(ilineSegment3D2.P1);
					newLoop.Add(ilineSegment3D1.P1);
					notchPolygons.Add(newLoop);
				}
			}
			if (!notchPolygons.Any())
				return;

			// Strips and plate region are compared in 2D in the plate's LCS. The Clipper
			// difference, region minus strips, gives the remaining pieces; if there are none, the
			// plate stays unchanged.
			IEnumerable<IPolygon2D> notchPolygons2D = notchPolygons.Select(polygon => GeometryTools.ConvertToPolygon2D(polygon, plate.LCS));
			ClipperController clipper = new ClipperController(5d, 1e+08, true);
			clipper.AddRegion(plateRegion, ClipperLib.PolyType.ptSubject);
			clipper.AddPolygons(notchPolygons2D, ClipperLib.PolyType.ptClip);
			if (!clipper.Difference().Any())
				return;

			IRegion2D[] pRes = clipper.Difference().ToArray();
			// Zero-length and collinear segments are cleaned up, and pieces are ordered by the X
			// of their outline start point, so the first is treated as left and the second as
			// right.
			pRes.ForEach(region => GeomOperation.RemoveZeroLengthSegments(region.Outline, DBL_EPSILON));
			pRes.ForEach(region => GeomOperation.MergeCollinearSegments(region.Outline, DBL_EPSILON));
			pRes = pRes.OrderBy(region => region.Outline.StartPoint.X).ToArray();
			if (pRes.Length == 1)
			{
				IRegion2D region = pRes[0];
				CorrectRegion(region, DBL_EPSILON);
				GeomOperation.SynchronizeOutline(region.Outline, plateRegion.Outline);
				IRegion3D region3D = new Region3D(region);
				GeomOperation.TransformToGCS(plate.LCS, region3D);
				// When the member has supported edges on this plate, the new region is made an
				// integral part while plate.Region still holds the old region; a failure throws.
				IList<SupportedEdge>? supportedEdges = cutPlateParam.ModifiedMember?.SupportedEdges;
				bool? isPlateSupported = supportedEdges?.Any(edge => edge.Plate == plate);
				if (supportedEdges != null && supportedEdges.Count != 0 && isPlateSupported == true)
				{
					if (!PlateOpeningCommand.MakeIntegralPart(cutPlateParam.ModifiedMember, plate.Region, region3D, 1e-05))
						throw new Exception(Messages.ce_ConversionToClosedPlateFailed);
				}
				plate.Region = region3D;
				PlateExtensions.UpdatePlateExtension(plate);
				IWeldDataParam weldData = cutPlateParam.Weld;
				// Welds are made unless weld data is given with weld type None.
				if (weldData == null || weldData.WeldType != WeldTypeCode.None)
				{
					foreach (IPolygon2D notchPolygon in notchPolygons2D)
					{
						IPolyLine2D notchOutline = new PolyLine2D(notchPolygon);
						// Parts shared by the new outline and a strip are the weld candidates; if
						// the outline shares none, the first opening that shares any is used.
						IList<IPolyLine2D> commonParts = GeomOperation.GetCommonParts(pRes[0].Outline, notchOutline, DBL_EPSILON, DBL_EPSILON);
						if (commonParts.Count == 0)
						{
							foreach (IPolyLine2D opening in pRes[0].Openings)
							{
								commonParts = GeomOperation.GetCommonParts(opening, notchOutline, DBL_EPSILON, DBL_EPSILON);
								if (commonParts.Count > 0)
									break;
							}
						}

						// The direction comes from the first strip's first edge for every strip,
						// and only shared parts parallel to it get a weld.
						IPolygon2D firstPolygon = notchPolygons2D.First();
						System.Windows.Vector notchDirection = firstPolygon[1] - firstPolygon[0];
						System.Windows.Point intersectionPoint = default;
						foreach (IPolyLine2D commonPart in commonParts)
						{
							System.Windows.Vector partDirection = (System.Windows.Point)commonPart.Segments[0].EndPoint - (System.Windows.Point)commonPart.StartPoint;
							if (GeomOperation.IntersectLines(firstPolygon[0], notchDirection, (System.Windows.Point)commonPart.StartPoint, partDirection, ref intersectionPoint, DBL_EPSILON) == LinesIntersection.Parallel)
							{
								IPolyLine3D weldLine = GeomOperation.ConvertTo3D(commonPart);
								GeomOperation.TransformToGCS(plate.LCS, weldLine);
								IWeldDataParam weldDataParam = GetWeldData(plate, cutPlateParam);
								SyneLin.Connections.Model.IWeld weld = model.Factory.CreateFillet(context, beamPlate, plate, weldDataParam);
								SyneLin.Connections.Model.WeldGeometry weldGeometry = new SyneLin.Connections.Model.WeldGeometry();
								weld.Geometry = weldGeometry;
								// The weld line is the shared edge projected onto the cutting
								// plate's mid-plane along its normal; the edge itself, in global
								// coordinates, is kept as the fictive line.
								WM.Point3D startPoint = GeomOperation.Intersect(beamPlate.CenterPlane, weldLine.Segments[0].StartPoint.ToMediaPoint(), beamPlate.CenterPlane.Normal);
								WM.Point3D endPoint = GeomOperation.Intersect(beamPlate.CenterPlane, weldLine.Segments[0].EndPoint.ToMediaPoint(), beamPlate.CenterPlane.Normal);
								PolyLine3D weldPolyLine = new PolyLine3D(new ISegment3D[] { new LineSegment3D((Point3D)startPoint, (Point3D)endPoint) });
								weldGeometry.PolyLine3D = weldPolyLine;
								weldGeometry.FictivePolyLine3D = weldLine;
								if (connectedBeam != null && connectedBeam.IsValid())
									weld.SetConnectedBeam(cutPlateParam.ModifiedMember);
							}
						}
					}
				}
			}
			else
			{
				// With two or more pieces only the first two are used, and a piece is valid when
				// its outline has positive area.
				IRegion2D leftRegion = pRes[0];
				IRegion2D rightRegion = pRes[1];
				IPolyLine2D leftPerimeter2D = leftRegion.Outline;
				bool leftValide = leftPerimeter2D != null && MathTools.IsGreater(leftPerimeter2D.Area, 0d, DBL_EPSILON);
				IPolyLine2D rightPerimeter2D = rightRegion.Outline;
				bool rightValide = rightPerimeter2D != null && MathTools.IsGreater(rightPerimeter2D.Area, 0d, DBL_EPSILON);
				bool convertedLeftRegion = false;
				bool convertedRightRegion = false;
				bool connectedPlateAndBeam = cutPlateParam.ModifiedMember?.SupportedEdges != null && cutPlateParam.ModifiedMember?.SupportedEdges.Count != 0;
				IRegion3D? leftRegion3D = null;
				IRegion3D? rightRegion3D = null;
				if (leftValide)
				{
					CorrectRegion(leftRegion, DBL_EPSILON);
					GeomOperation.SynchronizeOutline(leftRegion.Outline, plateRegion.Outline);
					leftRegion3D = new Region3D(leftRegion);
					GeomOperation.TransformToGCS(plate.LCS, leftRegion3D);
					if (connectedPlateAndBeam)
						convertedLeftRegion = PlateOpeningCommand.MakeIntegralPart(cutPlateParam.ModifiedMember, plate.Region, leftRegion3D, 1e-05);
				}
				else
				{
					// An invalid left piece takes the original plate, its hosted welds and its
					// connection item out of the model and the member.
					model.RemoveWeldsHost(plate);
					model.ConnectionItems.Remove(plate.ParentItem);
					if (cutPlateParam.ModifiedMember != null)
					{
						cutPlateParam.ModifiedMember.ConnectionItems.Remove(plate.ConnectionItem);
						cutPlateParam.ModifiedMember.RemovePlate(plate, false);
					}
				}
				if (rightValide)
				{
					CorrectRegion(rightRegion, DBL_EPSILON);
					GeomOperation.SynchronizeOutline(rightRegion.Outline, plateRegion.Outline);
					rightRegion3D = new Region3D(rightRegion);
					GeomOperation.TransformToGCS(plate.LCS, rightRegion3D);
					if (connectedPlateAndBeam)
						convertedRightRegion = PlateOpeningCommand.MakeIntegralPart(cutPlateParam.ModifiedMember, plate.Region, rightRegion3D, 1e-05);
				}
				// Integral-part conversion runs for both pieces before any region is assigned, so
				// both use the original region. The cut fails when the member has supported edges
				// and neither piece converted.
				if (connectedPlateAndBeam && !(convertedLeftRegion | convertedRightRegion))
					throw new Exception(Messages.ce_ConversionToClosedPlateFailed);

				// The left piece reuses the original plate and gets welds to the cutting plate,
				// tied to the modified member.
				if (leftValide)
				{
					plate.Region = leftRegion3D;
					PlateExtensions.UpdatePlateExtension(plate);
					WeldTools.CreateWelds(context, model, plate, beamPlate, GetWeldData(plate, cutPlateParam), null, false)
						.ForEach(weld => weld.SetConnectedBeam(cutPlateParam.ModifiedMember));
				}
				if (rightValide)
				{
					// The right piece becomes a new plate under the same owner, with thickness,
					// part type, material and LCS copied from the original; weld data is still
					// chosen by the original plate.
					IPlate? newPlate = null;
					if (cutPlateParam.ModifiedMember == null)
						newPlate = model.Factory.CreatePlate(context);
					else
						newPlate = cutPlateParam.ModifiedMember.Model.AddPlate(cutPlateParam.ModifiedMember);
					plate.Owner.AddPart(newPlate);
					newPlate.Owner = plate.Owner;
					newPlate.OperationParam = cutPlateParam;
					newPlate.Thickness = plate.Thickness;
					newPlate.PartType = plate.PartType;
					newPlate.Material = plate.Material;
					newPlate.LCS = plate.LCS;
					newPlate.Region = rightRegion3D;
					newPlate.Validate();
					PlateExtensions.UpdatePlateExtension(newPlate);
					WeldTools.CreateWelds(context, model, newPlate, beamPlate, GetWeldData(plate, cutPlateParam), null, false)
						.ForEach(weld => weld.SetConnectedBeam(cutPlateParam.ModifiedMember));
				}
			}
			// The modified member's plates are renumbered by type once the plate set has changed.
			if (pRes.Length != 0 && cutPlateParam.ModifiedMember != null)
				ConnectedBeamTools.NumberPlatesByType(cutPlateParam.ModifiedMember);
		}

		/// <summary>
		/// Balcony plates use BalconyWeldData when it is set and fall back to Weld; other plates
		/// always use Weld.
		/// </summary>
		private static IWeldDataParam GetWeldData(SyneLin.Connections.Model.IPlate plate, ICutPlateParam cutPlateParam)
		{
			if (!plate.IsBalcony())
				return cutPlateParam.Weld;
			return cutPlateParam.BalconyWeldData ?? cutPlateParam.Weld;
		}

		/// <summary>
		/// Stitches each opening that meets the outline along a collinear edge into the outline and
		/// drops that opening, so the notch becomes part of the outer loop.
		/// </summary>
		private static void CorrectRegion(CI.Geometry2D.IRegion2D region, double tolerance = 1E-06)
		{
			int count = region.Openings.Count;
			if (count <= 0)
				return;
			CI.Geometry2D.IPolyLine2D perimeter = region.Outline;
			// Openings are visited from last to first so RemoveAt leaves the indices still to
			// visit unchanged.
			for (int index1 = count - 1; index1 >= 0; --index1)
			{
				CI.Geometry2D.IPolyLine2D innerPolyLine = region.Openings[index1];
				bool flag = false;
				System.Windows.Point point1 = (System.Windows.Point)innerPolyLine.StartPoint;
				int index2 = 0;
				while (index2 < innerPolyLine.Segments.Count)
				{
					CI.Geometry2D.LineSegment2D innerSegment = innerPolyLine.Segments[index2] as CI.Geometry2D.LineSegment2D;
					// Non-line segments are never matched; only the running start point advances
					// past them.
					if (innerSegment == null)
					{
						point1 = (System.Windows.Point)innerPolyLine.Segments[index2].EndPoint;
					}
					else
					{
						System.Windows.Vector vector1 = (System.Windows.Point)innerSegment.EndPoint - point1;
						vector1.Normalize();
						System.Windows.Point point2 = (System.Windows.Point)perimeter.StartPoint;
						int index3 = 0;
						while (index3 < perimeter.Segments.Count)
						{
							CI.Geometry2D.LineSegment2D lineSegment = perimeter.Segments[index3] as CI.Geometry2D.LineSegment2D;
							if (lineSegment == null)
							{
								point2 = (System.Windows.Point)perimeter.Segments[index3].EndPoint;
							}
							else
							{
								System.Windows.Vector vector2 = (System.Windows.Point)lineSegment.EndPoint - point2;
								vector2.Normalize();
								double num = vector1 * vector2;
								// A match needs parallel edges (|dot| = 1 within tolerance) and
								// the opening edge's start on the perimeter edge's line. That
								// start must also lie as far from the perimeter edge's start as
								// the edge is long, within 1e-10 on squared lengths; e.g.
								// perimeter edge (0,0)→(10,0) and an opening edge starting at
								// (10,0).
								if (MathTools.EqualsTol(Math.Abs(num), 1d, tolerance) && GeomOperation.GetPointRelatedToLine(ref point1, ref point2, ref vector2, tolerance) == CI.Geometry2D.PointRelatedToLine.OnLine)
								{
									System.Windows.Vector vector3 = (System.Windows.Point)lineSegment.EndPoint - point2;
									double num1 = vector3.LengthSquared;
									vector3 = point1 - point2;
									if (MathTools.EqualsTol(num1, vector3.LengthSquared, 1E-10))
									{
										// Edges running the same way cause the opening to be
										// reversed, and index2 is mapped to the same edge in the
										// reversed order.
										if (num > 0.0)
										{
											GeomOperation.ReverseDirection(ref innerPolyLine);
											index2 = innerPolyLine.Segments.Count - 1 - index2;
											innerSegment = innerPolyLine.Segments[index2] as CI.Geometry2D.LineSegment2D;
										}
										// In the splice, the perimeter edge now ends where the
										// opening edge ends. The opening's later edges follow,
										// then its earlier ones, and a last line returns to the
										// edge's old end point. With the example edge and opening
										// edge (10,0)→(6,0), the perimeter edge becomes
										// (0,0)→(6,0).
										CI.Geometry2D.IdaComPoint2D endPoint = lineSegment.EndPoint;
										lineSegment.EndPoint = innerSegment.EndPoint;
										for (int index4 = index2 + 1; index4 < innerPolyLine.Segments.Count; ++index4)
											perimeter.Segments.Insert(++index3, innerPolyLine.Segments[index4]);
										for (int index5 = 0; index5 < index2; ++index5)
											perimeter.Segments.Insert(++index3, innerPolyLine.Segments[index5]);
										perimeter.Segments.Insert(++index3, new CI.Geometry2D.LineSegment2D((System.Windows.Point)endPoint));
										flag = true;
										break;
									}
								}
								point2 = (System.Windows.Point)lineSegment.EndPoint;
							}
							index3++;
						}
						if (flag)
							break;
						point1 = (System.Windows.Point)innerSegment.EndPoint;
					}
					index2++;
				}
				if (flag)
					region.Openings.RemoveAt(index1);
			}
		}
	}
}
