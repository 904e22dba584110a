/*
 * Gathers points around a connected member's joint (fastener grid positions, bolt edge points,
 * plate opening outlines and plate outline edges that run along the member) and widens a bounding
 * box with them. Each point goes into the caller's list untransformed, while the box receives it
 * after the member's matrix from GetMemberToGlobTransformation. The two collectors return a flag
 * saying whether they found anything relevant. CalculateBucklingLength sizes a length from the
 * cross-section and the task context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Common.Math;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Tools
{
	public partial class DefaultMemLenCalc
	{
		private bool CollectFastenerGridPoints(IConnectionModel model, IConnectedBeam connectedMember, BoundingBox3D bb, List<IPoint3D> pointList)
		{
			IMatrix44 memberToGlob = GetMemberToGlobTransformation(connectedMember);
			IEnumerable<IFastenerGrid> grids = model.GetFastenerGrids(connectedMember);
			// The flag reports only whether any grid exists, even if no connector or edge point is
			// then added.
			bool flag = grids != null && grids.Any();
			foreach (IFastenerGrid item in grids ?? Enumerable.Empty<IFastenerGrid>())
			{
				foreach (IConnector current2 in item.GetAllowedConnectors())
				{
					Point3D point3D = item.Origin + current2.GetIntersectionPoint().ToVector();
					// The box gets the transformed point while the list keeps the untransformed
					// one, so the list and the box are in different frames.
					bb.UpdateBoundary(memberToGlob.Multiply(item.Origin + current2.GetIntersectionPoint().ToVector()));
					pointList.Add(point3D.ToIPoint3D());
				}
				List<Point3D> point3DList = null;
				// Grids without edge points from BoltEdgeProvider still contribute their connector
				// points.
				if (!BoltEdgeProvider.TryGetEdgePoints(item.Id, ref point3DList))
				{
					continue;
				}
				foreach (Point3D item2 in point3DList)
				{
					bb.UpdateBoundary(memberToGlob.Multiply(item2));
					pointList.Add(item2.ToIPoint3D());
				}
			}
			return flag;
		}

		private static void ExpandBoxWithPlateEdges(IConnectedBeam connectedBeam, IPlate plate, BoundingBox3D bb)
		{
			IMatrix44 memberToGlob = GetMemberToGlobTransformation(connectedBeam);
			foreach (ISegment3D item in plate.Region.Outline.Segments)
			{
				bb.UpdateBoundary(memberToGlob.Multiply(item.StartPoint));
				bb.UpdateBoundary(memberToGlob.Multiply(item.EndPoint));
			}
		}

		private static bool CollectPlateIntersectionPoints(IConnectionModel model, IConnectedBeam connectedBeam, BoundingBox3D bb, bool isCoordSystemChanged, List<IPoint3D> pointList)
		{
			IMatrix44 memberToGlob = GetMemberToGlobTransformation(connectedBeam);
			StraightLine memberAxis = connectedBeam.GetMemberAxis();
			double memberLength = GeomOperation.GetLength(connectedBeam.GetMemberLine());
			bool result = false;
			foreach (IPlate item in connectedBeam.Owner.Plates)
			{
				PlateOpeningTypeMatcher openingMatcher = new PlateOpeningTypeMatcher();
				openingMatcher.Plate = item;
				PlaneProjectionCalculator endPlaneCalculator = new PlaneProjectionCalculator();
				foreach (IPolyLine3D item2 in openingMatcher.Plate.Region.Openings)
				{
					// Any opening on any plate makes the result true, even if no outline segment
					// qualifies later.
					result = true;
					foreach (ISegment3D current3 in item2.Segments)
					{
						bb.UpdateBoundary(memberToGlob.Multiply(current3.StartPoint));
						bb.UpdateBoundary(memberToGlob.Multiply(current3.EndPoint));
						pointList.Add(current3.StartPoint);
						pointList.Add(current3.EndPoint);
						// An arc's ends alone can miss its bulge, so its middle point is added
						// too.
						if (current3.SegmentType == SegmentType.CircularArc)
						{
							IArcSegment3D arcSegment3D = current3 as IArcSegment3D;
							bb.UpdateBoundary(memberToGlob.Multiply(arcSegment3D.MiddlePoint));
							pointList.Add(arcSegment3D.MiddlePoint);
						}
					}
				}
				bool any2 = model.Operations.Items.OfType<PlateOpeningParamWrp>().Any(openingMatcher.MatchesPlateOpening);
				IPolyLine3D outLine = openingMatcher.Plate.Region.Outline;
				// Outline edges are examined only for outlines with a Count of five or more, after
				// a coordinate system change, or when a plate-opening operation matches this
				// plate.
				if (outLine.Count >= 5 || isCoordSystemChanged || any2)
				{
					// Both planes are normal to the member axis and pass through the ends of the
					// member line's first segment.
					endPlaneCalculator.Plane = new Plane3D(connectedBeam.GetMemberLine().GetSegmentAt(0).EndPoint.AsPoint3D(), memberAxis.Direction);
					Plane3D startPlane = new Plane3D(connectedBeam.GetMemberLine().GetSegmentAt(0).StartPoint.AsPoint3D(), memberAxis.Direction);
					foreach (ISegment3D item3 in outLine.Segments)
					{
						StraightLine segmentLine = item3.GetSegmentLine();
						// Only outline segments whose direction matches the member axis within
						// 0.01 are considered.
						if (!segmentLine.Direction.AlmostEqual(memberAxis.Direction, 0.01))
						{
							continue;
						}
						Point3D point3D = item3.StartPoint.AsPoint3D();
						Point3D point3D2 = item3.EndPoint.AsPoint3D();
						if (!connectedBeam.IsColumn())
						{
							double num = Math.Abs(endPlaneCalculator.Plane.DistanceToPlane(ref point3D));
							double num2 = Math.Abs(endPlaneCalculator.Plane.DistanceToPlane(ref point3D2));
							// When one end touches the end plane, the other end is kept, which is
							// the point reaching furthest from that plane.
							if (num.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D2));
								pointList.Add(point3D2.ToIPoint3D());
							}
							else if (num2.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D));
								pointList.Add(point3D.ToIPoint3D());
							}
							else
							{
								result = true;
								// With neither end on the plane, the endpoint nearer the end plane
								// is taken.
								IPoint3D item4 = (from x in new IPoint3D[2] { item3.StartPoint, item3.EndPoint }
									orderby endPlaneCalculator.GetDistance(x)
									select x).First();
								bb.UpdateBoundary(memberToGlob.Multiply(item4));
								pointList.Add(item4);
							}
						}
						else if (!GeomOperation.GetLength(item3).AlmostEqual(memberLength, 0.001))
						{
							double num3 = Math.Abs(endPlaneCalculator.Plane.DistanceToPlane(ref point3D));
							double num4 = Math.Abs(endPlaneCalculator.Plane.DistanceToPlane(ref point3D2));
							double num5 = Math.Abs(startPlane.DistanceToPlane(ref point3D));
							double num6 = Math.Abs(startPlane.DistanceToPlane(ref point3D2));
							if (num3.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D2));
								pointList.Add(point3D2.ToIPoint3D());
							}
							else if (num4.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D));
								pointList.Add(point3D.ToIPoint3D());
							}
							else if (num5.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D2));
								pointList.Add(point3D2.ToIPoint3D());
							}
							else if (num6.DoubleAlmostEqual(0.001))
							{
								result = true;
								bb.UpdateBoundary(memberToGlob.Multiply(point3D));
								pointList.Add(point3D.ToIPoint3D());
							}
						}
					}
				}
			}
			return result;
		}

		private static double CalculateBucklingLength(IConnectedBeam connectedBeam, IScriptExecutionContext taskContext)
		{
			// Columns double both candidate lengths.
			double num = 1.0;
			if (connectedBeam.IsColumn())
			{
				num = 2.0;
			}
			ICrossSection crossSection = connectedBeam.GetCrossSection();
			double num2 = 0.0;
			double num3 = taskContext.GetFullUtilization();
			if (num3.IsZero(1E-09))
			{
				// Fallback: a 200 by 300 section gives 600.
				num3 = 2.0 * Math.Max(crossSection.Bounds.Width, crossSection.Bounds.Height);
			}
			// Example: beam, value 2000, section 300 deep: 3 * 2000 * 1 / 4 = 1500.
			num2 = 3.0 * num3 * num / 4.0;
			// The section-based minimum wins whenever it is larger. In the fallback case 0.75 * 2
			// * d * f is always below 2 * d * f, so the result is 2 * d * f. For a column with
			// value 2000 and depth 300, the candidates are 1200 and 3000, and 3000 is returned.
			return Math.Max(2.0 * Math.Max(crossSection.Bounds.Width, crossSection.Bounds.Height) * num, num2);
		}
	}
}
