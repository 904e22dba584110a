using CI.Geometry3D;

namespace SyneLin.ConnectionCalculator
{
  /// <summary>Closed-form helpers for the connection geometry.</summary>
  public static class EquationsHelper
  {
    /// <summary>
    /// Radius of the circle through the arc's start, intermediate and end points:
    /// R = |ab| |bc| |ca| / (2 |ab x ac|).
    /// </summary>
    public static double GetArcRadius(IArcSegment3D arc)
    {
      Vector3D ab = new Vector3D(arc.StartPoint, arc.IntermedPoint);
      Vector3D ac = new Vector3D(arc.StartPoint, arc.EndPoint);
      Vector3D bc = new Vector3D(arc.IntermedPoint, arc.EndPoint);
      return ab.Magnitude * bc.Magnitude * ac.Magnitude / (2.0 * Vector3D.CrossProduct(ab, ac).Magnitude);
    }
  }
}
