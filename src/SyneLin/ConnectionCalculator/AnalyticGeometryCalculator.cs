using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using CI.Geometry2D;
using CI.Math;

namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// Class that provides a series of methods related to analytic geometry applied to convenient objects.
  /// </summary>
  public static class AnalyticGeometryCalculator
  {
    #region --- distance calculation methods ---
    /// <summary>
    /// Calculates distance between points in 2D
    /// </summary>
    /// <param name="p1">IPoint3D point</param>
    /// <param name="p2">IPoint3D point</param>
    /// <returns></returns>
    public static double Point2PointDistanceIn2D(IPoint3D p1, IPoint3D p2)
    {
      return Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
    }

    /// <summary>
    /// Calculates distance between points in 3D
    /// </summary>
    /// <param name="p1">IPoint3D point</param>
    /// <param name="p2">IPoint3D point</param>
    /// <returns></returns>
    public static double Point2PointDistanceIn3D(IPoint3D p1, IPoint3D p2)
    {
      var vec = GetVectorFromPoints(p1, p2);
      return vec.Magnitude;
    }

    /// <summary>
    /// Calculates distance between point and line in XY plane to infinity
    /// </summary>
    /// <param name="p">IPoint3D point</param>
    /// <param name="lP1">IPoint3D point</param>
    /// <param name="lP2">IPoint3D point</param>
    /// <returns></returns>
    public static double Point2LineDistanceIn2D(IPoint3D p, IPoint3D lP1, IPoint3D lP2)
    {
      // Standard point-to-line formula using Z-free coordinates. When lP1 equals lP2 the
      // denominator is zero, so the result is not finite.
      return Math.Abs((lP2.Y - lP1.Y) * p.X - (lP2.X - lP1.X) * p.Y + lP2.X * lP1.Y - lP2.Y * lP1.X) /
             Math.Sqrt(Math.Pow(lP2.X - lP1.X, 2) + Math.Pow(lP2.Y - lP1.Y, 2));
    }

    /// <summary>
    /// Calculates the distance of the point to the line of each segment, measured in the plane given by the first two segments
    /// </summary>
    /// <param name="point"></param>
    /// <param name="segments"></param>
    /// <returns></returns>
    public static IDictionary<ISegment3D, double> Point2SegmentsDistances(IPoint3D point, IList<ISegment3D> segments)
    {
      var distDict = new Dictionary<ISegment3D, double>();

      // Needs at least two segments, and the first two must not be parallel: a zero cross product
      // leaves the normal undefined, and every distance then depends on it.
      var vSeg1 = GetVectorFromSegment(segments[0]);
      var vSeg2 = GetVectorFromSegment(segments[1]);
      var tempV = Vector3D.CrossProduct(vSeg1, vSeg2);
      var normalV = tempV.Normalize;

      foreach (var seg in segments)
      {
        var vSeg = GetVectorFromSegment(seg);
        var vP = GetVectorFromPoints(seg.StartPoint, point);

        //part of the point vector lying in the plane of segments
        var vInPlane = vP - (Vector3D.DotProduct(vP, normalV) * normalV);

        double projLength = Vector3D.DotProduct(vInPlane, vSeg.Normalize);
        // Distance from the segment's infinite line via Pythagoras: in-plane length squared minus
        // the squared projection onto the segment direction. Example: vInPlane (3,4,0) against a
        // segment along X gives sqrt(25 - 9) = 4.
        double dist = Math.Sqrt(Math.Pow(vInPlane.Magnitude, 2) - Math.Pow(projLength, 2));

        // Dictionary.Add throws when the same segment instance appears twice in the list.
        distDict.Add(seg, dist);
      }
      return distDict;
    }

    /// <summary>
    /// Flattens the vertices into the XY plane
    /// </summary>
    /// <param name="vertices"></param>
    /// <returns></returns>
    public static IList<IPoint3D> FlattenVertices(IList<IPoint3D> vertices)
    {
      IList<IPoint3D> res = System.Linq.Enumerable.Empty<IPoint3D>().ToList();
      foreach (var v in vertices)
      {
        res.Add(FlattenPoint3D(v, OrthoPlane.XY));
      }
      return res;
    }

    public static IPoint3D FlattenPoint3D(IPoint3D point, OrthoPlane plane)
    {
      switch (plane)
      {
        case OrthoPlane.XY: return new Point3D(point.X, point.Y, 0);
        case OrthoPlane.XZ: return new Point3D(point.X, point.Z, 0);
        case OrthoPlane.YZ: return new Point3D(point.Y, point.Z, 0);
        // Any plane value other than XY, XZ or YZ returns the same instance unchanged, not a copy.
        default: return point;
      }
    }

    /// <summary>
    /// Flattens the segments into 2D.
    /// Segments lying in a plane of constant X or constant Y are projected onto that plane
    /// </summary>
    /// <param name="segments"></param>
    /// <returns></returns>
    public static IList<ISegment3D> FlattenSegments(IList<ISegment3D> segments)
    {
      // The first segment's start point is the reference. A segment list counts as lying in a
      // plane only if every endpoint is within 0.001 of that reference coordinate. An empty list
      // fails here because FirstOrDefault returns null.
      double minX = segments.FirstOrDefault().StartPoint.X;
      double minY = segments.FirstOrDefault().StartPoint.Y;
      bool xParallel = segments.All(seg => Math.Abs(seg.StartPoint.X - minX) < 0.001 && Math.Abs(seg.EndPoint.X - minX) < 0.001);
      bool yParallel = segments.All(seg => Math.Abs(seg.StartPoint.Y - minY) < 0.001 && Math.Abs(seg.EndPoint.Y - minY) < 0.001);

      IList<ISegment3D> result = System.Linq.Enumerable.Empty<ISegment3D>().ToList();
      foreach (var seg in segments)
      {
        ISegment3D f;

        // Constant X takes precedence: those segments are mapped to (Y, Z), constant Y to (X, Z),
        // and anything else is dropped to (X, Y).
        if (xParallel)
          f = new LineSegment3D(new Point3D(seg.StartPoint.Y, seg.StartPoint.Z, 0), new Point3D(seg.EndPoint.Y, seg.EndPoint.Z, 0));
        else if (yParallel)
          f = new LineSegment3D(new Point3D(seg.StartPoint.X, seg.StartPoint.Z, 0), new Point3D(seg.EndPoint.X, seg.EndPoint.Z, 0));
        else
          f = new LineSegment3D(new Point3D(seg.StartPoint.X, seg.StartPoint.Y, 0), new Point3D(seg.EndPoint.X, seg.EndPoint.Y, 0));

        result.Add(f);
      }
      return result;
    }

    public static ILineSegment3D FlattenLineSegment3D(ILineSegment3D point, OrthoPlane plane)
    {
      switch (plane)
      {
        case OrthoPlane.XY: return new LineSegment3D(new Point3D(point.StartPoint.X, point.StartPoint.Y, 0), new Point3D(point.EndPoint.X, point.EndPoint.Y, 0));
        case OrthoPlane.XZ: return new LineSegment3D(new Point3D(point.StartPoint.X, point.StartPoint.Z, 0), new Point3D(point.EndPoint.X, point.EndPoint.Z, 0));
        case OrthoPlane.YZ: return new LineSegment3D(new Point3D(point.StartPoint.Y, point.StartPoint.Z, 0), new Point3D(point.EndPoint.Y, point.EndPoint.Z, 0));
        // Any other plane value returns the input segment itself.
        default: return point;
      }
    }

    /// <summary>
    /// Calculates distance between point and line projection in 3D
    /// </summary>
    /// <param name="point"></param>
    /// <param name="lP1"></param>
    /// <param name="lP2"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static bool Point2LineProjectionDistanceIn3D(IPoint3D point, IPoint3D lP1, IPoint3D lP2, ref double distance)
    {
      var relPoint = GetVectorFromPoints(point, lP1);
      var relEndPoint = GetVectorFromPoints(point, lP2);

      var vectorL = GetVectorFromPoints(lP1, lP2);
      // The product of the two dot products is negative only when the point's projection falls
      // strictly between lP1 and lP2. Outside or exactly at an end, distance is left untouched and
      // false is returned.
      if (Vector3D.DotProduct(relPoint, vectorL) * Vector3D.DotProduct(relEndPoint, vectorL) < 0)
      {
        distance = Point2LineDistanceIn3D(point, lP1, lP2);
        return true;
      }

      return false;
    }

    public static bool Point2ArcDistance(IPoint3D point, IArcSegment3D arcSeg, ref double distance)
    {
      double r = EquationsHelper.GetArcRadius(arcSeg);
      IPoint3D centrePt = new Point3D();

      // When no centre can be found, false is returned and distance keeps its incoming value.
      if (PrideZa.BimApi.Geometry3D.From2D.ArcGeometryCalculator.GetArcSegmentCentre2D(arcSeg, out centrePt, 1E-14) == true)
      {
        Vector3D relSptCentre = GetVectorFromPoints(centrePt, arcSeg.StartPoint);
        Vector3D relEptCentre = GetVectorFromPoints(centrePt, arcSeg.EndPoint);
        Vector3D relPtCentre = GetVectorFromPoints(centrePt, point);

        double arcAngle = GetAngleBetweenVectors(relSptCentre, relEptCentre, false);
        double startPtAngle = GetAngleBetweenVectors(relSptCentre, relPtCentre, false);
        double endPtAngle = GetAngleBetweenVectors(relEptCentre, relPtCentre, false);

        //condition if relPt is in arc's angle
        if (Math.Max(startPtAngle, endPtAngle) < arcAngle)
        {
          distance = Math.Abs(Point2PointDistanceIn3D(point, centrePt) - r);
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Calculates distance between point and line in 3D (real line to infinity)
    /// </summary>
    /// <param name="point"></param>
    /// <param name="lP1"></param>
    /// <param name="lP2"></param>
    /// <returns></returns>
    public static double Point2LineDistanceIn3D(IPoint3D point, IPoint3D lP1, IPoint3D lP2)
    {
      var vector = GetVectorFromPoints(lP1, lP2);
      var relPoint = GetVectorFromPoints(lP1, point);

      //scalar product
      double scalarPrd = Vector3D.DotProduct(relPoint, vector.Normalize);

      // Same Pythagoras step as the in-plane case. Rounding can make the difference slightly
      // negative when the point lies on the line, and Math.Sqrt then returns NaN.
      return Math.Sqrt(Math.Pow(relPoint.Magnitude, 2) - Math.Pow(scalarPrd, 2));
    }

    /// <summary>
    /// Calculates dimensions in XY plane for given list of segments
    /// </summary>
    /// <param name="segments">List of segments</param>
    /// <returns></returns>
    public static KeyValuePair<double, double> Segments2Dimensions(IList<ISegment3D> segments)
    {
      Point3D startPt = new Point3D();
      startPt.X = segments.ElementAt(0).StartPoint.X;
      startPt.Y = segments.ElementAt(0).StartPoint.Y;
      startPt.Z = 0;

      Point3D endPt = new Point3D();
      endPt.X = segments.ElementAt(0).EndPoint.X;
      endPt.Y = segments.ElementAt(0).EndPoint.Y;
      endPt.Z = 0;

      IPoint3D lp1 = endPt;

      Point3D endPt2 = new Point3D();
      endPt2.X = segments.ElementAt(1).EndPoint.X;
      endPt2.Y = segments.ElementAt(1).EndPoint.Y;
      endPt2.Z = 0;

      IPoint3D lp2 = endPt2;

      // The result is (length of the first segment, distance from the end of the first to the end
      // of the second), measured in XY. This assumes the second segment continues from the first,
      // as on a rectangle's sides.
      return new KeyValuePair<double, double>(startPt.Distance(lp1), lp1.Distance(lp2));
    }

    /// <summary>
    /// Calculates polygon area
    /// NOTE: Borrowed from https://www.mathopenref.com/coordpolygonarea.html
    /// </summary>
    /// <param name="points">IList<Point> collection of polygon verices</param>
    /// <returns>Polygon area</returns>
    public static double GetPolygonArea(IList<Point3D> points)
    {
      double tempSum = 0.0;
      int j = points.Count() - 1;

      int i = 0;
      while (i < points.Count())
      {
        // Shoelace form: sum of (x_j + x_i)(y_j - y_i) over consecutive vertices, with j starting
        // at the last vertex so the polygon is closed. Example: the unit square gives a sum of -2,
        // which becomes 1 after the absolute value and halving. Fewer than three points give 0.
        tempSum += (points.ElementAt(j).X + points.ElementAt(i).X) * (points.ElementAt(j).Y - points.ElementAt(i).Y);

        j = i; // j is previous vertex to i
        i++;
      }
      // The sign depends only on vertex winding, so taking the absolute value makes the area
      // independent of orientation.
      tempSum = (tempSum < 0) ? -tempSum : tempSum; //abs value
      return tempSum / 2.0;
    }
    #endregion
    #region --- point & vector calculation methods ---
    /// <summary>
    /// Calculates vector between two points
    /// </summary>
    /// <param name="startPoint">IPoint3D</param>
    /// <param name="endPoint">IPoint3D</param>
    /// <returns>Vector3D</returns>
    public static Vector3D GetVectorFromPoints(IPoint3D startPoint, IPoint3D endPoint)
    {
      return new Vector3D(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y, endPoint.Z - startPoint.Z);
    }

    /// <summary>
    /// Calculates vector between two points of segment
    /// </summary>
    /// <param name="segment">ISegment3D</param>
    /// <returns></returns>
    public static Vector3D GetVectorFromSegment(ISegment3D segment)
    {
      return new Vector3D(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y, segment.EndPoint.Z - segment.StartPoint.Z);
    }

    /// <summary>
    /// Calculates vector between two points
    /// </summary>
    /// <param name="pt1">IPoint3D</param>
    /// <param name="pt2">IPoint3D</param>
    /// <returns></returns>
    public static Vector3D GetVectorFromSegment(IPoint3D pt1, IPoint3D pt2)
    {
      // Unlike the overload above, this returns pt1 - pt2, pointing from pt2 to pt1.
      return new Vector3D(pt1.X - pt2.X, pt1.Y - pt2.Y, pt1.Z - pt2.Z);
    }

    public static bool IsSegmentHorizontal(ISegment3D segment)
    {
      // Exact floating-point comparison with no tolerance.
      if (segment.StartPoint.Y == segment.EndPoint.Y)
        return true;
      else
        return false;
    }

    public static bool IsSegmentVertical(ISegment3D segment)
    {
      if (segment.StartPoint.X == segment.EndPoint.X)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Mutates the point object in place, so every holder of the same reference sees the move.
    /// </summary>
    public static void PointMove(ref IPoint3D point, Vector3D displacement)
    {
      point.X += displacement.X;
      point.Y += displacement.Y;
      point.Z += displacement.Z;
    }

    /// <summary>
    /// Converts Point into IPoint3D
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public static IPoint3D ConvertPointToIPoint3D(System.Windows.Point point)
    {
      return new Point3D(point.X, point.Y, 0);
    }

    /// <summary>
    /// Converts IPoint3D into Point3D
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public static IPoint3D ConvertPointToIPoint3D(IPoint3D point)
    {
      return new Point3D(point.X, point.Y, 0);
    }

    /// <summary>
    /// calculates angle in radians from two vectors
    /// </summary>
    /// <param name="vec1">IVector3D</param>
    /// <param name="vec2">IVector3D</param>
    /// <param name="calculatePrecisely"></param>
    /// <returns></returns>
    public static double GetAngleBetweenVectors(Vector3D vec1, Vector3D vec2, bool calculatePrecisely = false)
    {
      double scalarPrd = Vector3D.DotProduct(vec1, vec2) / (vec1.Magnitude * vec2.Magnitude);

      if (calculatePrecisely == false)
        return Math.Acos(Math.Round(scalarPrd, 3));

      return Math.Acos(scalarPrd);
    }

    /// <summary>
    /// Calculates angle from two vectors including sign depending on local rotation
    /// </summary>
    /// <param name="vec1"></param>
    /// <param name="vec2"></param>
    /// <param name="lcs"></param>
    /// <param name="calculatePrecisely"></param>
    /// <returns></returns>
    public static double GetSignedAngleBetweenVectors(Vector3D vec1, Vector3D vec2, IMatrix44 lcs, bool calculatePrecisely = false)
    {
      double angle = GetAngleBetweenVectors(vec1, vec2, calculatePrecisely);

      // The sign comes from the cross product's direction along the first LCS axis. Perpendicular
      // or zero results are treated as negative.
      if (!(Vector3D.DotProduct(Vector3D.CrossProduct(vec1, vec2), lcs.AxisX) > 0))
        return -angle;

      return angle;
    }

    /// <summary>
    /// Projection of point to new coordinate system
    /// Note: Does not work in 3D
    /// </summary>
    /// <param name="point"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static IPoint3D TransformPoint(IPoint3D point, double angle)
    {
      Point3D retPt = new Point3D();
      // Rotates counter-clockwise by angle in radians about the origin in XY. The result's Z keeps
      // the Point3D default rather than the input Z.
      retPt.X = point.X * Math.Cos(angle) - point.Y * Math.Sin(angle);
      retPt.Y = point.X * Math.Sin(angle) + point.Y * Math.Cos(angle);

      return retPt;
    }

    /// <summary>
    /// Calculates plate normal vector
    /// </summary>
    /// <param name="plate"></param>
    /// <returns></returns>
    public static Vector3D GetPlateNormal(IOpenPlate plate)
    {
      // The normal comes from the first two edges of the left-side path. They must not be
      // collinear, and their order sets the normal's sign.
      List<ISegment3D> edges = plate
                                .GetPath(PrideZa.BimApi.Path.FromSide.Left, 0)
                                .GetSegments()
                                .ToList();

      Vector3D v1 = GetVectorFromSegment(edges[0]);
      Vector3D v2 = GetVectorFromSegment(edges[1]);
      Vector3D cross = Vector3D.CrossProduct(v1, v2);
      return cross.Normalize;
    }

    /// <summary>
    /// Transforms IPoint3D into CI.Geometry Point3D in Anchor's plate coordinate system
    /// </summary>
    /// <param name="point3D"></param>
    /// <param name="planeNormal"></param>
    /// <param name="lcs"></param>
    /// <param name="calcTolerance"></param>
    /// <param name="resTolerance"></param>
    /// <returns></returns>
    public static Point3D FlattenPointToPlane(IPoint3D point3D, Vector3D planeNormal, IMatrix44 lcs, double calcTolerance = 1e-05, double resTolerance = 1e-10)
    {
      // Works in the plate's local system. A coordinate is kept only when its axis contribution is
      // perpendicular to the plane normal, and lcs.DividePoint maps the result back.
      var lcsPt = lcs.TransformToGCS(point3D);

      var newPt = new Point3D();

      var lcsStart = new Vector3D(1.0, 0, 0);
      var newLCS_X = lcs.TransformToGCS(lcsStart);
      newPt.X = (double)AnalyticGeometryCalculator.FlattenPointCoord(lcsPt.X, newLCS_X, planeNormal, calcTolerance, resTolerance);

      lcsStart = new Vector3D(0, 1.0, 0);
      var newLCS_Y = lcs.TransformToGCS(lcsStart);
      newPt.Y = (double)AnalyticGeometryCalculator.FlattenPointCoord(lcsPt.Y, newLCS_Y, planeNormal, calcTolerance, resTolerance);

      lcsStart = new Vector3D(0, 0, 1.0);
      var newLCS_Z = lcs.TransformToGCS(lcsStart);
      newPt.Z = (double)AnalyticGeometryCalculator.FlattenPointCoord(lcsPt.Z, newLCS_Z, planeNormal, calcTolerance, resTolerance);

      return lcs.TransformToLCS(newPt) as Point3D;
    }

    public static double FlattenPointCoord(double pointCoord, Vector3D dirVec, Vector3D planeNormal, double calcTolerance = 1e-05, double resTolerance = 1e-10)
    {
      // A coordinate whose component along planeNormal reaches calcTolerance is zeroed. A kept
      // coordinate below resTolerance is also snapped to 0 to remove noise.
      if (Math.Abs(Vector3D.DotProduct(pointCoord * dirVec, planeNormal)) < calcTolerance)
      {
        if (Math.Abs(pointCoord) < resTolerance)
          return 0;
        else
          return pointCoord;
      }
      else
        return 0;
    }
    #endregion
  }
}
