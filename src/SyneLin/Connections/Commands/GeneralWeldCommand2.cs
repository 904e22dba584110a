/*
 * Builds weld objects between plates of a connection model from a general-weld parameter set.
 * Execute checks the parameter type and the parts, then takes one of three routes. With an edge
 * plate it either welds that plate along every cross-section plate of the surface member, or
 * builds one weld per selected edge segment. Those are split welds onto an I-section plate,
 * edge-to-edge welds with a projected reference line, or welds from CreateWeld. Without an edge
 * plate, CollectEdgeWelds welds the surface plate to the plates of the edge member. Each weld
 * comes from model.Factory.CreateWeld and is then given a WeldGeometry made of a weld-line
 * polyline and a reference-line polyline.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	[Guid("1EBC050E-3E26-429F-9FF3-12936B2CF1F6")]
	public class GeneralWeldCommand2 : ConnectionCommandBase
	{
		public GeneralWeldCommand2()
		{
		}

		/// <summary>
		/// Returns the weld list from Execute, or null when Execute returns null.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			return Execute(context, param, model);
		}

		public static System.Collections.Generic.IList<IWeld> Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			// Any parameter object that is not an IGeneralWeldParam is rejected before any
			// geometry is touched.
			if (!(param is IGeneralWeldParam parameters))
				throw new ArgumentException(Properties.Resources.Error_InvalidParameter);
			// An Undefined weld type ends the command with null and no welds. A null Weld passes
			// this check.
			if (parameters.Weld != null && parameters.Weld.WeldType == WeldTypeCode.Undefined)
				return null;

			IConnectedBeam mainBeamA = parameters.WeldedMemberEdge;
			IConnectedBeam mainBeamB = parameters.WeldedMemberSurface;
			IPlate stiffener = parameters.WeldedPlateEdge;
			IPlate otherPlate = parameters.WeldedPlateSurface;

			// Weld Lines
			var lineSegments = CommandHelpers.GetWeldSegments(otherPlate, stiffener, parameters.WeldPlacement);
			if (lineSegments.Count == 0 && stiffener != null)
				throw new ArgumentException(Properties.Resources.Error_NoAttachedPartFound);

			ConnectedBeamTools.ValidateBeamsAreDistinct(new IConnectedBeam[] { mainBeamA, mainBeamB });
			// Without a surface plate the surface member must be an I-section, because its
			// cross-section plates then serve as the weld counterpart (see CreateSplitWeld below).
			if (otherPlate == null)
				if (!(mainBeamB != null && mainBeamB.CrossSection.IsISection()))
					throw new ArgumentException(Properties.Resources.Error_NoAdditionalPartFound);
			// At least one edge part, plate or member, is required.
			if (stiffener == null && mainBeamA == null)
				throw new ArgumentException(Properties.Resources.Error_NoAdditionalPartFound);
			if (mainBeamA != null)
				if (mainBeamA == mainBeamB)
					throw new ArgumentException(Properties.Resources.Error_BeamsAreIdentical);
			ILineSegment3D weldLine = null;

			if (stiffener != null)
			{
				System.Collections.Generic.IList<IWeld> weldCommandResult = null;

				// WeldedEdgeIndexes are 1-based and are shifted to 0-based here; for example {1,
				// 3} becomes {0, 2}.
				var indexes = parameters.WeldedEdgeIndexes.Select(n => n - 1).ToArray();
				// A single index of 0 (−1 after the shift) asks for welds along every plate of the
				// surface member's cross section. This only happens when there is no edge member;
				// otherwise null is returned.
				if (parameters.WeldedEdgeIndexes.Count == 1 && indexes[0] == -1)
				{
					if (mainBeamA == null && mainBeamB != null)
						weldCommandResult = CreateWeldsAlongPlates(context, model, parameters.Weld, mainBeamB.CrossSection.Plates, stiffener);
					return weldCommandResult;
				}
				weldCommandResult = new System.Collections.Generic.List<IWeld>(indexes.Count());
				foreach (var index in indexes)
				{
					// With more than one index, any value of 0 or below is an error.
					if (index < 0)
						throw new ArgumentException(Properties.Resources.Error_InternalError);
					// An index past the last segment records a warning and aborts the whole
					// command with null, discarding any welds already built in this loop.
					if (index < lineSegments.Count())
						weldLine = (ILineSegment3D)lineSegments[index];
					else
					{
						OperationWarning warning = new OperationWarning(Properties.Resources.Warning_PartNumberConfusion)
						{
							Description = Properties.Resources.Error_InternalError,
							WeldType = parameters.Weld.WeldType
						};
						context.NonConformityIssues.AddNonConformityIssue(warning);
						return null;
					}

					if (weldLine == null)
						throw new ArgumentException(Properties.Resources.Error_InternalError);

					// Attachment to the stiffener
					if (otherPlate == null && mainBeamB != null)
						if (mainBeamB.CrossSection.IsISection())
						{
							IWeld weldResult = CreateSplitWeld(context, model, mainBeamB, stiffener, weldLine, parameters.Weld);
							weldCommandResult.Add(weldResult);
							continue;
						}

					// A plate cannot be welded to a part that shares its weld key.
					if (stiffener.WeldKey == otherPlate.WeldKey)
						throw new ArgumentException(Properties.Resources.Error_SideSameAsBeamOneSurface);
					if (otherPlate != null && weldLine != null)
					{
						// The weld line must lie at 90° ± 1° to the surface plate's normal, so
						// that it runs along that plate. An 89.5° angle passes; 88° throws.
						int restAngleInDegree = 1;
						CI.Geometry3D.Vector3D weldLineVector = (CI.Geometry3D.Point3D)weldLine.EndPoint - (CI.Geometry3D.Point3D)weldLine.StartPoint;
						double angle = Math.Abs(GeometryTools.GetAngle(weldLineVector, GeometryTools.VectorFromMedia3D(otherPlate.CenterPlane.NormalVector)));
						if (!GeometryTools.IsEqual(angle, Math.PI / 2, restAngleInDegree * Math.PI / 180))
							throw new ArgumentException(Properties.Resources.Error_CuttingAngleTooSmall);
					}

					// E2E weld
					IWeld weld = null;
					// For edge-to-edge welds the reference line is the surface plate's own weld
					// segment chosen by the 1-based SurfaceEdgeInx.
					if (parameters.WeldPlacement == GeneralWeldPlacement.EdgeToEdge)
					{
						System.Collections.Generic.IList<ISegment3D> secondLineSegments = CommandHelpers.GetWeldSegments(stiffener, otherPlate, parameters.WeldPlacement);
						if (parameters.SurfaceEdgeInx < 1 || parameters.SurfaceEdgeInx > secondLineSegments.Count())
							throw new ArgumentException(Properties.Resources.Error_InternalError);
						ILineSegment3D refLine = (ILineSegment3D)secondLineSegments[parameters.SurfaceEdgeInx - 1];
						StraightLine refLineAsStray = refLine.AsStraightLine();
						StraightLine weldLineAsStray = weldLine.AsStraightLine();
						// Planes normal to the reference line are intersected with the weld line
						// below. When the two directions are perpendicular within 1e-6 the weld
						// line runs parallel to those planes, so this case is rejected first.
						if (GeometryTools.IsZero(Vector3D.DotProduct(refLineAsStray.Direction, weldLineAsStray.Direction), 1e-6))
							throw new ArgumentException(Properties.Resources.Error_LinesAtOneLine);
						// Moving the plane from the reference line's start to its end projects
						// both reference endpoints onto the weld line, giving project1 and
						// project2.
						Plane3D weldPlane = GeometryTools.CreatePlaneFromPointVector(GeometryTools.PointToMedia3D(refLine.StartPoint), refLineAsStray.Direction);
						Point3D project1 = GeometryTools.GetIntersection(weldPlane, ref weldLineAsStray);
						weldPlane.PointOnPlane = GeometryTools.PointToMedia3D(refLine.EndPoint);
						Point3D project2 = GeometryTools.GetIntersection(weldPlane, ref weldLineAsStray);
						Point3D weldLineBegin = GeometryTools.PointToMedia3D(weldLine.StartPoint);
						Point3D weldLineEnd = GeometryTools.PointToMedia3D(weldLine.EndPoint);
						Vector3D weldDirection = Point3D.Subtract(weldLineEnd, weldLineBegin);

						// get distance from press-out  point to the begining of line
						double d1 = GeometryTools.GetRelativePosition(ref weldLineBegin, ref weldLineEnd, ref project1);
						double d2 = GeometryTools.GetRelativePosition(ref weldLineBegin, ref weldLineEnd, ref project2);
						// The weld is widened to cover both the original weld line [0, 1] and the
						// projected reference range. For d1 = −0.2 and d2 = 0.7 this gives dMin =
						// −0.2 and length = 1, so the weld spans −0.2 to 1.
						double dMin = Math.Min(0, Math.Min(d1, d2));
						double length = Math.Max(1, Math.Max(d1, d2));
						Point3D crossPoint1 = Point3D.Add(weldLineAsStray.Point, Vector3D.Multiply(dMin, weldDirection));
						Point3D crossPoint2 = Point3D.Add(weldLineAsStray.Point, Vector3D.Multiply(length, weldDirection));
						// Planes through the two widened weld ends, normal to the reference
						// direction, cut the reference line to give a reference segment of
						// matching extent.
						weldPlane.PointOnPlane = crossPoint1;
						Point3D cutPoint1 = GeometryTools.GetIntersection(weldPlane, ref refLineAsStray);
						weldPlane.PointOnPlane = crossPoint2;
						Point3D cutPoint2 = GeometryTools.GetIntersection(weldPlane, ref refLineAsStray);
						// The surface plate is passed first and the edge plate second, the reverse
						// of the order CreateWeld uses.
						weld = model.Factory.CreateWeld(context, otherPlate, stiffener, parameters.Weld);
						var weldGeometry = new WeldGeometry();
						var targetWeldLineIn = new PolyLine3D();
						targetWeldLineIn.Add(new LineSegment3D(GeometryTools.Media3DToPoint(crossPoint1), GeometryTools.Media3DToPoint(crossPoint2)));
						var targetRefLineIn = new PolyLine3D();
						targetRefLineIn.Add(new LineSegment3D(GeometryTools.Media3DToPoint(cutPoint1), GeometryTools.Media3DToPoint(cutPoint2)));
						weldGeometry.ReferenceLine = targetRefLineIn;
						weldGeometry.WeldLine = targetWeldLineIn;
						weld.Geometry = weldGeometry;
						weld.Placement = WeldLinePlacemet.Eccentric;
					}
					else
						weld = CreateWeld(context, model, parameters, stiffener, otherPlate, weldLine);

					// One weld is added per requested edge, in index order.
					weldCommandResult.Add(weld);
				}

				return weldCommandResult;
			}
			else
			{
				// With no edge plate the surface plate is mandatory. It is passed on as the
				// stiffener argument of CollectEdgeWelds.
				if (otherPlate == null)
					throw new ArgumentException(Properties.Resources.Error_BeamsAreIdentical);
				return CollectEdgeWelds(context, model, mainBeamA, mainBeamB, otherPlate, parameters);
			}
		}

		/// <summary>
		/// Welds the given plate to the plates of the edge member's cross section, one plate at a
		/// time. Segments that are not straight lines are skipped. For an I-section edge member,
		/// segments whose direction gives an absolute dot product of 1 with the member axis (within
		/// 1e-10) are held back as candidates, and all other segments are welded at once. The
		/// held-back candidates are grouped by side, and at most one weld is made per group.
		/// </summary>
		internal static System.Collections.Generic.IList<IWeld> CollectEdgeWelds(IScriptExecutionContext context, IConnectionModel model, IConnectedBeam mainBeamA, IConnectedBeam mainBeamB, IPlate stiffener, IGeneralWeldParam parameters)
		{
			var weldCommandResult = new System.Collections.Generic.List<IWeld>();
			var otherP = new System.Collections.Generic.List<Tuple<IPlate, ISegment3D>>();
			foreach (IPlate plate in mainBeamA.CrossSection.Plates)
			{
				var segments = CommandHelpers.GetWeldSegments(stiffener, plate, parameters.WeldPlacement);
				foreach (ISegment3D segment in segments)
				{
					var lineSegment = segment as ILineSegment3D;
					if (lineSegment == null)
						continue;

					#region geometry/angle filter
					StraightLine mainBeamLine = mainBeamA.GetStraightLine();
					Vector3D vectorForAngle = lineSegment.GetDirection().ToMediaVector();
					double angle = Math.Abs(Vector3D.DotProduct(mainBeamLine.Direction, vectorForAngle));
					if (mainBeamA != null)
					{
						if (mainBeamA.CrossSection.IsISection())
						{
							if (GeometryTools.IsEqual(angle, 1d, 1e-10))
							{
								CommandHelpers.CheckWeldSegment(lineSegment);
								otherP.Add(new Tuple<IPlate, ISegment3D>(plate, lineSegment));
								continue;
							}
						}
					}

					var weld = CreateWeld(context, model, parameters, plate, stiffener, lineSegment);
					weldCommandResult.Add(weld);
					#endregion
				}
			}

			// Candidates are grouped by the signs of their start point's distance to the plate's
			// centre plane and to pressPlane. pressPlane contains the member axis and is normal to
			// (plate normal × axis). Both tests use strict signs, so a start point lying exactly
			// on either plane falls into "unknown". The case of positive plate distance with
			// negative press distance also lands there.
			if (otherP.Count > 0)
			{
				PlateSurface plateSurface = stiffener.CenterPlane;
				StraightLine mainBeamALine = mainBeamA.GetStraightLine();
				Vector3D vectorCross = Vector3D.CrossProduct(plateSurface.NormalVector, mainBeamALine.Direction);
				Plane3D pressPlane = GeometryTools.CreatePlaneFromPointVector(mainBeamALine.Point, vectorCross);
				var otherPGrupped = otherP.GroupBy(p =>
				{
					IPoint3D startPoint = p.Item2.StartPoint;
					if (GeometryTools.GetDistance(plateSurface, startPoint) > 0d)
					{
						if (GeometryTools.GetDistance(pressPlane, startPoint) > 0d)
							return "same side";
					}

					if (GeometryTools.GetDistance(plateSurface, startPoint) < 0d)
					{
						if (GeometryTools.GetDistance(pressPlane, startPoint) > 0d)
							return "Mixed.Side";
					}

					if (GeometryTools.GetDistance(plateSurface, startPoint) < 0d)
					{
						if (GeometryTools.GetDistance(pressPlane, startPoint) < 0d)
							return "opposite side";
					}

					return "unknown";
				});
				IMatrix44 lcs = stiffener.LCS;
				// The plate outline is brought into its local 2D system and shrunk by 0.0005 with
				// mitred joins. A candidate then counts only if it reaches the plate's interior
				// rather than merely touching its boundary.
				IPolyLine2D outline2D = GeometryTools.ConvertTo2D(stiffener.Region.Outline, lcs);
				ClipperController controller = new ClipperController(5, 1E8, false);
				OffsetController offsetController = new OffsetController(5, 1E8, false);
				double offset = -0.0005;
				var offsetOutline = offsetController.OffsetPolyLine(outline2D, offset, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0, false, 5.0);
				foreach (var group in otherPGrupped)
				{
					Tuple<IPlate, ISegment3D> tuple = null;
					// Within each group the chosen candidate is the one that overlaps the shrunk
					// outline and whose start is closest to the plate's centre plane, within half
					// the plate thickness. For a thickness of 0.02, distances up to 0.01
					// (tolerance 1e-5) qualify.
					double maxTest = double.MaxValue;
					foreach (Tuple<IPlate, ISegment3D> test in group)
					{
						ISegment2D segment2D = GeometryTools.ConvertTo2D(test.Item2, lcs);
						IPoint3D startInLcs = GeometryTools.TransformToLCS(stiffener.LCS, test.Item2.StartPoint);
						var startPoint = new System.Windows.Point(startInLcs.X, startInLcs.Y);
						PolyLine2D polyline = new PolyLine2D { StartPoint = startPoint };
						polyline.Segments.Add(segment2D);
						// The clipper is shared across candidates, so it is cleared before each
						// test.
						controller.Clear();
						controller.AddPaths(offsetOutline, ClipperLib.PolyType.ptClip);
						controller.AddPath(polyline, ClipperLib.PolyType.ptSubject);
						if (controller.Intersection().Count() != 0)
						{
							double md = Math.Abs(GeometryTools.GetDistance(plateSurface, test.Item2.StartPoint));
							if (md < maxTest)
							{
								if (GeometryTools.IsLessOrEqual(md, stiffener.Thickness / 2d, 1e-5))
								{
									maxTest = md;
									tuple = test;
								}
							}
						}
					}

					// A group with no qualifying candidate produces no weld.
					if (tuple != null)
					{
						IPlate bestPlate = tuple.Item1;
						ILineSegment3D bestLine = tuple.Item2 as ILineSegment3D;
						var weld = CreateWeld(context, model, parameters, bestPlate, stiffener, bestLine);
						weldCommandResult.Add(weld);
					}
				}
			}

			return weldCommandResult;
		}

		/// <summary>
		/// Finds the one plate of the member's cross section that the weld line lies on and builds
		/// a weld to it. Each endpoint is projected along the plate normal onto its centre plane.
		/// Plates are skipped when the projection fails or CutCommand.IsSegmentOnPlate rejects the
		/// segment. When exactly one plate yields two points, the result is a weld whose reference
		/// line lies on that plate; anything else throws.
		/// </summary>
		internal static IWeld CreateSplitWeld(IScriptExecutionContext context, IConnectionModel model, IConnectedBeam mainBeamB, IPlate weldedStiffener, ILineSegment3D weldLine, IWeldDataParam weldData)
		{
			IPlate[] plates = mainBeamB.CrossSection.Plates.ToArray();
			var weldedPlates = new System.Collections.Generic.List<IPlate>();
			var intersectionsList = new System.Collections.Generic.List<Point3D>();

			// cross section restriction
			for (var index = 0; index < plates.Length; index++)
			{
				IPlate plate = plates[index];
				StraightLine firstLine = new StraightLine { Point = GeometryTools.PointToMedia3D(weldLine.StartPoint), Direction = plate.CenterPlane.NormalVector };
				StraightLine secondLine = new StraightLine { Point = GeometryTools.PointToMedia3D(weldLine.EndPoint), Direction = plate.CenterPlane.NormalVector };
				IPoint3D firstPoint = GeometryTools.ToIPoint3D(GeometryTools.GetIntersection(plate.CenterPlane, ref firstLine));
				IPoint3D secondPoint = GeometryTools.ToIPoint3D(GeometryTools.GetIntersection(plate.CenterPlane, ref secondLine));
				if (GeometryTools.IsNaN(firstPoint) || GeometryTools.IsNaN(secondPoint))
					continue;
				if (!CutCommand.IsSegmentOnPlate(plate, weldLine, firstPoint, secondPoint, 0d))
					continue;

				bool firstInside = GeometryTools.GetPointPosition(plate.Region.Outline, firstPoint, 0.001, 0.0001, false) == IntersectionResults.Inside;
				bool secondInside = GeometryTools.GetPointPosition(plate.Region.Outline, secondPoint, 0.001, 0.0001, false) == IntersectionResults.Inside;
				// Both endpoints inside keeps them as they are. With one inside, the missing end
				// comes from CutCommand.GetIntersectionPoints, called with the outside point
				// passed as null.
				if (firstInside | secondInside)
				{
					weldedPlates.Add(plate);
					// Finding a second plate stops the search. The count of 2 then fails the
					// single-plate test below and leads to the exception.
					if (weldedPlates.Count > 1)
						break;

					if (firstInside & secondInside)
					{
						intersectionsList.Add(GeometryTools.PointToMedia3D(firstPoint));
						intersectionsList.Add(GeometryTools.PointToMedia3D(secondPoint));
					}
					else if (firstInside && !secondInside)
						intersectionsList = CutCommand.GetIntersectionPoints(plate, weldLine, firstPoint, null);
					else if (!firstInside & secondInside)
						intersectionsList = CutCommand.GetIntersectionPoints(plate, weldLine, null, secondPoint);
					else
						intersectionsList = CutCommand.GetIntersectionPoints(plate, weldLine, firstPoint, secondPoint);
				}
			}

			// one plate across
			if (weldedPlates.Count == 1 && intersectionsList.Count == 2)
			{
				IPlate p0 = weldedPlates[0];
				IPoint3D p1 = GeometryTools.ToIPoint3D(intersectionsList[0]);
				IPoint3D p2 = GeometryTools.ToIPoint3D(intersectionsList[1]);
				CI.Geometry3D.Vector3D a1 = GeometryTools.Subtract(p2, p1);
				// Planes through both ends of the on-plate segment, normal to it, cut the weld
				// line so that the weld spans the same stretch. If either cut is infinite, meaning
				// the line runs parallel to the planes, the whole weld line is used.
				Plane3D plane1 = new Plane3D { PointOnPlane = intersectionsList[0], NormalVector = GeometryTools.VectorToMedia3D(a1) };
				Plane3D plane2 = new Plane3D { PointOnPlane = intersectionsList[1], NormalVector = GeometryTools.VectorToMedia3D(a1) };
				LineSegment3D line = new LineSegment3D { StartPoint = p1, End = p2 };
				PolyLine3D g1 = new PolyLine3D(new ISegment3D[] { line });
				Point3D intersection1 = GeometryTools.GetIntersection(plane1, weldLine);
				Point3D intersection2 = GeometryTools.GetIntersection(plane2, weldLine);
				PolyLine3D g2;
				if (GeometryTools.IsInfinity(intersection1) || GeometryTools.IsInfinity(intersection2))
				{
					g2 = new PolyLine3D();
					g2.Add(weldLine);
				}
				else
				{
					LineSegment3D line2 = new LineSegment3D { StartPoint = GeometryTools.ToIPoint3D(intersection1), End = GeometryTools.ToIPoint3D(intersection2) };
					g2 = new PolyLine3D(new ISegment3D[] { line2 });
				}

				// The cross-section plate is passed first and the edge plate second.
				IWeld weld = model.Factory.CreateWeld(context, p0, weldedStiffener, weldData);
				WeldGeometry geometry = new WeldGeometry();
				geometry.ReferenceLine = g1;
				geometry.WeldLine = g2;
				weld.Geometry = geometry;
				return weld;
			}

			throw new ArgumentException(Properties.Resources.Error_NoWeldedPlateFound);
		}

		/// <summary>
		/// Builds a weld along weldLine with a reference line on the plate passed as
		/// weldedStiffener. The two plates are treated as in-plane when their Z axes are parallel
		/// within 1e-6 and the first plate's origin lies within 0.45 of its thickness from the
		/// other plate's plane. For a thickness of 0.01 that means |z| ≤ 0.0045. In that case the
		/// reference comes from the nearest outline edge parallel to the weld, and the weld is made
		/// eccentric. Otherwise the weld ends are projected along the other plate's normal onto the
		/// plane through its origin.
		/// </summary>
		internal static IWeld CreateWeld(IScriptExecutionContext context, IConnectionModel model, IGeneralWeldParam ifwparam, IPlate stiffener, IPlate weldedStiffener, ILineSegment3D weldLine)
		{
			var angle = Math.Abs(GeometryTools.DotProduct(stiffener.LCS.AxisZ, weldedStiffener.LCS.AxisZ));

			bool flag = false;
			if (GeometryTools.IsEqual(angle, 1d, 1e-6))
			{
				if (GeometryTools.IsZero(GeometryTools.TransformToLCS(weldedStiffener.LCS, stiffener.LCS.Origin).Z, 0.45 * stiffener.Thickness))
				{
					flag = true;
				}
			}

			Point3D point, point2;
			if (flag)
			{
				Vector3D directionVector = weldLine.GetDirection().ToMediaVector();
				// Only outline edges of weldedStiffener parallel to the weld direction can carry
				// the reference line. Having none of them is an error.
				var segments = GeometryTools.GetParallelSegments(weldedStiffener.Region.Outline.Segments, directionVector);
				if (!segments.Any())
					throw new ArgumentException(Properties.Resources.Error_NoAttachedPartFound);

				Point3D startPoint = GeometryTools.PointToMedia3D(weldLine.StartPoint);
				// A plane normal to the weld direction is placed at each weld endpoint in turn.
				// Its cut with the nearest parallel edge gives the matching reference endpoint.
				Plane3D plane = GeometryTools.CreatePlaneFromPointVector(startPoint, directionVector);
				ILineSegment3D nearestSegment = GeometryTools.GetNearestSegment(segments, startPoint);
				point = GeometryTools.GetIntersection(plane, nearestSegment);
				plane.PointOnPlane = GeometryTools.PointToMedia3D(weldLine.EndPoint);
				point2 = GeometryTools.GetIntersection(plane, nearestSegment);
			}
			else
			{
				Vector3D dir = GeometryTools.VectorToMedia3D(weldedStiffener.LCS.AxisZ);
				Plane3D even = GeometryTools.CreatePlaneFromPointVector(GeometryTools.PointToMedia3D(weldedStiffener.LCS.Origin), dir);
				point = GeometryTools.ProjectPointToPlane(even, GeometryTools.PointToMedia3D(weldLine.StartPoint), dir);
				point2 = GeometryTools.ProjectPointToPlane(even, GeometryTools.PointToMedia3D(weldLine.EndPoint), dir);
			}

			// weldedStiffener is passed first and the plate given as stiffener second.
			IWeld weld = model.Factory.CreateWeld(context, weldedStiffener, stiffener, ifwparam.Weld);
			WeldGeometry geometry = new WeldGeometry();
			PolyLine3D refLine = new PolyLine3D();
			refLine.Add(weldLine);
			PolyLine3D weldLineLocal = new PolyLine3D();
			weldLineLocal.Add(new LineSegment3D(GeometryTools.Media3DToPoint(point), GeometryTools.Media3DToPoint(point2)));
			// Whatever the local variable names suggest, the computed segment becomes
			// ReferenceLine and the input weld line becomes WeldLine.
			geometry.ReferenceLine = weldLineLocal;
			geometry.WeldLine = refLine;
			weld.Geometry = geometry;
			if (flag)
			{
				weld.Placement = WeldLinePlacemet.Eccentric;
			}

			return weld;
		}

		/// <summary>
		/// For each plate, takes the edge plate's outline segments that the geometry helper finds
		/// in the plate's centre plane (tolerance 1e-6). It keeps the one closest to the plane
		/// through the plate's LCS origin and welds along it. Plates with no such straight segment
		/// produce no weld, so the result can be shorter than the plate list or empty.
		/// </summary>
		internal static System.Collections.Generic.IList<IWeld> CreateWeldsAlongPlates(IScriptExecutionContext context, IConnectionModel model, IWeldDataParam weldData, System.Collections.Generic.ICollection<IPlate> plates, IPlate stiffener)
		{
			var weldCommandResult = new System.Collections.Generic.List<IWeld>();
			foreach (IPlate plate in plates)
			{
				Vector3D normal = GeometryTools.VectorToMedia3D(plate.LCS.AxisZ);
				Plane3D platePlane = GeometryTools.CreatePlaneFromPointVector(GeometryTools.PointToMedia3D(plate.LCS.Origin), normal);
				var segments = GeometryTools.GetSegmentsInPlane(stiffener.Region.Outline.Segments, plate.CenterPlane, 1e-6);
				if (segments.Count == 0)
					continue;

				ILineSegment3D segment = GeometryTools.GetSegmentClosestToPlane(segments, platePlane) as ILineSegment3D;
				if (segment == null)
					continue;

				double distance = Math.Abs(GeometryTools.GetDistance(plate.CenterPlane, segment.StartPoint));
				// Edges more than 0.6 of the plate thickness from the surface are skipped.
				if (GeometryTools.IsGreater(distance, 0.6 * plate.Thickness, 1e-10))
					continue;

				// The reference line is the chosen edge projected along the plate normal onto the
				// plane through the plate's LCS origin, while the edge itself becomes the weld
				// line.
				Point3D start = GeometryTools.ProjectPointToPlane(platePlane, GeometryTools.PointToMedia3D(segment.StartPoint), normal);
				Point3D end = GeometryTools.ProjectPointToPlane(platePlane, GeometryTools.PointToMedia3D(segment.EndPoint), normal);
				IWeld weld = model.Factory.CreateWeld(context, plate, stiffener, weldData);
				WeldGeometry geometry = new WeldGeometry();
				PolyLine3D weldLine = new PolyLine3D();
				weldLine.Add(segment);
				PolyLine3D refLine = new PolyLine3D();
				refLine.Add(new LineSegment3D(GeometryTools.Media3DToPoint(start), GeometryTools.Media3DToPoint(end)));
				geometry.ReferenceLine = refLine;
				geometry.WeldLine = weldLine;
				weld.Geometry = geometry;
				// An edge lying on the plate's centre plane (within 1e-6) makes the weld
				// eccentric. Other welds keep the factory's default placement.
				if (GeometryTools.IsZero(distance, 1e-6))
				{
					weld.Placement = WeldLinePlacemet.Eccentric;
				}

				weldCommandResult.Add(weld);
			}

			return weldCommandResult;
		}
	}
}
