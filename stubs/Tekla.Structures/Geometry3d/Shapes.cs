// Stands in for the Tekla Structures API's line segments and oriented boxes (host program's API, not rebuilt).
namespace Tekla.Structures.Geometry3d
{
    public class LineSegment
    {
        public LineSegment()
            : this(new Point(), new Point())
        {
        }

        public LineSegment(Point point1, Point point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Point Point1 { get; set; }

        public Point Point2 { get; set; }

        public double Length() => Distance.PointToPoint(Point1, Point2);
    }

    /// <summary>An infinite line through a point in a direction.</summary>
    public class Line
    {
        public Line(Point point1, Point point2)
        {
            Origin = new Point(point1);
            Direction = new Vector(point2 - point1);
        }

        public Point Origin { get; set; }

        public Vector Direction { get; set; }
    }

    /// <summary>An axis-aligned box by its least and greatest corners.</summary>
    public class BoundingBox
    {
        public BoundingBox(Point minPoint, Point maxPoint)
        {
            MinPoint = minPoint;
            MaxPoint = maxPoint;
        }

        public Point MinPoint { get; set; }

        public Point MaxPoint { get; set; }
    }

    /// <summary>An oriented box: a centre, three axes and the half-lengths along them.</summary>
    public class OBB
    {
        public OBB(Point center, Vector axis0, Vector axis1, Vector axis2, double extent0, double extent1, double extent2)
        {
            Center = center;
            Axis0 = axis0;
            Axis1 = axis1;
            Axis2 = axis2;
            Extent0 = extent0;
            Extent1 = extent1;
            Extent2 = extent2;
        }

        public Point Center { get; set; }

        public Vector Axis0 { get; set; }

        public Vector Axis1 { get; set; }

        public Vector Axis2 { get; set; }

        public double Extent0 { get; set; }

        public double Extent1 { get; set; }

        public double Extent2 { get; set; }
    }
}
