using CI.Geometry3D;

namespace PrideZa.BimApi.Geometry3D.From2D
{
  /// <summary>Arc geometry worked out in the XY plane of the arc's points.</summary>
  public static class ArcGeometryCalculator
  {
    /// <summary>
    /// Centre (Z = 0) of the circle through the arc's start, intermediate and end points in XY.
    /// False when the three points are collinear within the tolerance.
    /// </summary>
    public static bool GetArcSegmentCentre2D(IArcSegment3D arc, out IPoint3D centre, double tolerance)
    {
      IPoint3D a = arc.StartPoint, b = arc.IntermedPoint, c = arc.EndPoint;
      double d = 2.0 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
      if (System.Math.Abs(d) <= tolerance)
      {
        centre = null;
        return false;
      }

      double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
      centre = new Point3D((a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d,
                           (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d, 0);
      return true;
    }
  }
}
