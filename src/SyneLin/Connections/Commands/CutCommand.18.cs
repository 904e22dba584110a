/*
 * Geometry helpers for a cut command. A 2D line–circle solver and a point-on-segment test, then
 * builders that extend a main-plane segment toward a start or end point into a parallelogram and
 * intersect it with a plate's upper-plane polygon to get cut points. Also a distance-based reach
 * check, a segment coincidence test and a formatter for a cut message string. Every method is
 * static and they share no state.
 */
using CI.CrossSection.Profiles;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.PresentationStrategy.Koala.FemPreview;
using SyneLin.Connections.Algorithms;
using SyneLin.Connections.Algorithms.EvaluateAlgorithms;
using SyneLin.Connections.Algorithms.PlatesExtraction.GeometryConversion;
using SyneLin.Connections.BIM.GeometryServices;
using SyneLin.Connections.Commands.Modifying;
using SyneLin.Connections.Model;
using SyneLin.Connections.ModelServices;
using SyneLin.Connections.ModelServices.TechSetting;
using SyneLin.Connections.Models.Serialization;
using SyneLin.Connections.Services.CutAssist;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ViewGeometry;
using ViewGeometry.Helpers;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Solves for points P1 + t·(P2−P1) on the infinite line through P1 and P2 that lie on the
		/// circle, so t is not limited to [0,1]. The return value is the number of hits, and unused
		/// outputs are NaN. Example: centre (0,0), r=1, P1(-2,0), P2(2,0) gives A=16, B=-16, C=3,
		/// det=64 and t=0.75 and 0.25, which are x=1 and x=-1.
		/// </summary>
		private static int LineCircleIntersection(double cx, double cy, double r, Point P1, Point P2, out Point i1, out Point i2)
		{
			double EPS = 1e-7;
			double dx, dy, A, B, C, det, t;

			dx = P2.X - P1.X;
			dy = P2.Y - P1.Y;

			A = dx * dx + dy * dy;
			B = 2 * (dx * (P1.X - cx) + dy * (P1.Y - cy));
			C = (P1.X - cx) * (P1.X - cx) + (P1.Y - cy) * (P1.Y - cy) - r * r;

			det = B * B - 4 * A * C;
			// A near zero means P1 and P2 coincide, so there is no direction to solve along, and a
			// clearly negative discriminant means the line misses the circle.
			if ((A <= EPS) || (det < 0 && !FloatComparator.AreEqual(det, 0, 1e-9)))
			{
				i1 = new Point(double.NaN, double.NaN);
				i2 = new Point(double.NaN, double.NaN);
				return 0;
			}

			// A discriminant within 1e-9 of zero is treated as a tangent, giving the single root.
			if (FloatComparator.AreEqual(det, 0, 1e-9))
			{
				t = -B / (2 * A);
				i1 = new Point(P1.X + t * dx, P1.Y + t * dy);
				i2 = new Point(double.NaN, double.NaN);
				return 1;
			}

			t = (float)((-B + Math.Sqrt(det)) / (2 * A));
			i1 = new Point(P1.X + t * dx, P1.Y + t * dy);
			t = (float)((-B - Math.Sqrt(det)) / (2 * A));
			i2 = new Point(P1.X + t * dx, P1.Y + t * dy);

			return 2;
		}

		public static bool PointOnLineSegment(Point pt1, Point pt2, Point pt, double epsilon = 1e-5)
		{
			// Rejects points outside the segment's bounding box widened by epsilon before any
			// slope arithmetic.
			if (pt.X - Math.Max(pt1.X, pt2.X) > epsilon ||
				Math.Min(pt1.X, pt2.X) - pt.X > epsilon ||
				pt.Y - Math.Max(pt1.Y, pt2.Y) > epsilon ||
				Math.Min(pt1.Y, pt2.Y) - pt.Y > epsilon)
			{
				return false;
			}

			// Near-vertical or near-horizontal segments are handled here so the divisions below
			// never use a near-zero denominator.
			if (Math.Abs(pt2.X - pt1.X) < epsilon)
			{
				return Math.Abs(pt1.X - pt.X) < epsilon || Math.Abs(pt2.X - pt.X) < epsilon;
			}

			if (Math.Abs(pt2.Y - pt1.Y) < epsilon)
			{
				return Math.Abs(pt1.Y - pt.Y) < epsilon || Math.Abs(pt2.Y - pt.Y) < epsilon;
			}

			// xx is the line's X at pt.Y and yy is its Y at pt.X; a match on either axis is
			// enough. Example: segment (0,0)–(2,2) and pt (1,1) gives xx=1.
			double xx = pt1.X + (pt.Y - pt1.Y) * (pt2.X - pt1.X) / (pt2.Y - pt1.Y);
			double yy = pt1.Y + (pt.X - pt1.X) * (pt2.Y - pt1.Y) / (pt2.X - pt1.X);

			return Math.Abs(pt.X - xx) < epsilon || Math.Abs(pt.Y - yy) < epsilon;
		}

		/// <summary>
		/// Returns either no points or exactly two, the ends of the first intersection line, and
		/// only the first line from each polygon intersection is used.
		/// </summary>
		internal static List<WM.Point3D> 
			GetCutPoints(IPlate upperPlate, ISegment3D mainPlane, IPoint3D startPoint, IPoint3D endPoint)
		{
			List<WM.Point3D> intersectionPoints = new List<WM.Point3D>();

			IPoint3D p11 = mainPlane.StartPoint();
			IPoint3D p12 = mainPlane.EndPoint();

			if (startPoint != null)
			{

				LineSegment3D middlePerpencicular = new LineSegment3D(p12, p11);
				WM.Vector3D direction = new WM.Vector3D(
				startPoint.X - p11.X,
				startPoint.Y - p11.Y,
				startPoint.Z - p11.Z
				);
				
				// iPoint ends at p11 + 6·(startPoint − p11). Example: p11=(0,0,0),
				// startPoint=(0,1,0) gives iPoint=(0,6,0).
				direction *= 5.0;
				
				Point3D iPoint = new Point3D(startPoint.X, startPoint.Y, startPoint.Z);
				iPoint += direction;
				
				LineSegment3D cutLineSideLeftRight = new LineSegment3D(p11, iPoint);
				
				WM.Vector3D directionRight = new WM.Vector3D(
					p12.X - p11.X,
					p12.Y - p11.Y,
					p12.Z - p11.Z
				);

				// Shifting iPoint by the main segment vector closes a parallelogram
				// p12→p11→iPoint→widthPoint→p12.
				Point3D widthPoint = new Point3D(iPoint.X, iPoint.Y, iPoint.Z);
				widthPoint += directionRight;

				LineSegment3D cutLineSideRightLeft = new LineSegment3D(iPoint, widthPoint);
				LineSegment3D cutLineSideRightRight = new LineSegment3D(widthPoint, p12);

				List<ISegment3D> segmentsCut = new List<ISegment3D>();
				segmentsCut.Add(middlePerpencicular);
				segmentsCut.Add(cutLineSideLeftRight);
				segmentsCut.Add(cutLineSideRightLeft);
				segmentsCut.Add(cutLineSideRightRight);

				Polygon3D cutPolygon = GeomOperation.ToPolygon3D(SegmentStroker.BuildFromSegments(segmentsCut));

				Polygon3D upperPlatePolygon = GeomOperation.ToPolygon3D(upperPlate.BuildUpperPlanePolygon());

				List<Line3D> crossPoints = cutPolygon.Intersect(upperPlatePolygon);

				if (crossPoints.Count != 0)
				{
					Line3D intLine = crossPoints[0];
					intersectionPoints.Add(intLine.P1);
					intersectionPoints.Add(intLine.P2);
				}
			}
			
			if (endPoint != null)
			{
				LineSegment3D originalMainPlaneLine = new LineSegment3D(p11, p12);
				WM.Vector3D direction2 = new WM.Vector3D(
					endPoint.X - p12.X,
					endPoint.Y - p12.Y,
					endPoint.Z - p12.Z
				);
				// Mirrors the start branch from p12, giving the parallelogram
				// p11→p12→linePoint→addWidth→p11.
				direction2 *= 5.0;

				Point3D linePoint = new Point3D(endPoint.X, endPoint.Y, endPoint.Z);
				linePoint += direction2;
				LineSegment3D cutLinePrependStartEnd = new LineSegment3D(p12, linePoint);
				WM.Vector3D direction3 = new WM.Vector3D(
					p11.X - p12.X,
					p11.Y - p12.Y,
					p11.Z - p12.Z
				);
				Point3D addWidth = new Point3D(linePoint.X, linePoint.Y, linePoint.Z);
				addWidth += direction3;
				LineSegment3D cutLineStartLeftRight = new LineSegment3D(linePoint, addWidth);

				LineSegment3D cutLineStartRightLeft = new LineSegment3D(addWidth, p11);

				List<ISegment3D> segmentsCutSC = new List<ISegment3D>();

				segmentsCutSC.Add(originalMainPlaneLine);
				segmentsCutSC.Add(cutLinePrependStartEnd);
				segmentsCutSC.Add(cutLineStartLeftRight);
				segmentsCutSC.Add(cutLineStartRightLeft);

				Polygon3D cutSCPolygon = GeomOperation.ToPolygon3D(SegmentStroker.BuildFromSegments(segmentsCutSC));

				Polygon3D upperPlaneBinder = GeomOperation.ToPolygon3D(upperPlate.BuildUpperPlanePolygon());

				List<Line3D> crossPoints = cutSCPolygon.Intersect(upperPlaneBinder);

				// The end side is used only when the start side did not already yield two points,
				// and its ends are added in reverse order.
				if (intersectionPoints.Count != 2 && crossPoints.Count != 0)
				{
					Line3D intLine = crossPoints[0];

					intersectionPoints.Add(intLine.P2);
					intersectionPoints.Add(intLine.P1);
				}
			}

			return intersectionPoints;
		}

		/// <summary>
		/// Here p12 is the segment start and p11 its end, the reverse of GetCutPoints. The method
		/// returns false only when both distances exceed the limit. Example: plate width 0.2 and
		/// width 0.1 give a limit of 0.6.
		/// </summary>
		internal static bool IsWithinPlateReach(IPlate upperPlate, ISegment3D mainPlane, IPoint3D startPoint, IPoint3D endPoint, double width)
		{
			IPoint3D p12 = mainPlane.StartPoint();

			IPoint3D p11 = mainPlane.EndPoint();

			double maxEffectiveDistance = upperPlate.Width * 2.0 + 2.0 * width;
			double distanceBetweenP12AndStart = Distance3D.Between(p12, startPoint);
			double distanceBetweenP11AndEnd = Distance3D.Between(p11, endPoint);

			if (distanceBetweenP12AndStart > maxEffectiveDistance && distanceBetweenP11AndEnd > maxEffectiveDistance)
			{
				return false;
			}

			return true;
		}

		internal static bool IsPointOnSegment(IPoint3D point, ISegment3D line)
		{
			double t = 0;
			// Uses a 0.0001 tolerance for both checks, and the segment parameter t is discarded.
			return GeometryAlgorithm.IsPointLyingOnSegment(line, point, out t, 0.0001, 0.0001);
		}

		internal static bool AreSegmentsCoincident(ISegment3D mainPlaneL1, ISegment3D intercectedL2)
		{
			// Segments count as coincident when their endpoints match within 1e-5, either in the
			// same order or swapped.
			if (!FloatComparator.AreEqual(mainPlaneL1.StartPoint(), intercectedL2.StartPoint(), 1e-5) || !FloatComparator.AreEqual(mainPlaneL1.EndPoint(), intercectedL2.EndPoint(), 1e-5))
			{
				if (FloatComparator.AreEqual(mainPlaneL1.StartPoint(), intercectedL2.EndPoint(), 1e-5) && FloatComparator.AreEqual(mainPlaneL1.EndPoint(), intercectedL2.StartPoint(), 1e-5))
				{
					return true;
				}
				return false;
			}
			return true;
		}

		private static string BuildCutMessage(IPlate plate, ref PlateHolder2 plateHolder)
		{
			// The prefix is "<", then PlateCode.Start as an integer, then a space. Identifier,
			// weight and profile name follow, separated by spaces.
			string connStart = $"<{(int)PlateCode.Start} ";
			string plateName = plate.UniqueIdentifier;
			object plateWeight = plate.Weight;
			string profileName;
			// A plate without a profile gives an empty profile name; otherwise the name is read
			// from the holder's plate profile.
			if (plate.Profile == null)
			{   
				profileName = string.Empty;
			}
			else
			{
				profileName = plateHolder.Plate.Profile.UniqueIdentifier;
			}

			return string.Format(connStart + "{0} {1} {2}", plateName, plateWeight, profileName);
		}
	}
}
