// Stands in for the Tekla Structures API's 3D point (host program's API, not rebuilt): coordinates in millimetres.
namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public Point()
        {
        }

        public Point(double x, double y, double z = 0.0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point(Point point)
        {
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public void Translate(double dx, double dy, double dz)
        {
            X += dx;
            Y += dy;
            Z += dz;
        }

        public void Translate(Vector v) => Translate(v.X, v.Y, v.Z);

        public static Point operator +(Point p, Vector v) => new Point(p.X + v.X, p.Y + v.Y, p.Z + v.Z);

        public static Point operator -(Point p, Vector v) => new Point(p.X - v.X, p.Y - v.Y, p.Z - v.Z);

        public static Vector operator -(Point p1, Point p2) => new Vector(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);

        public override string ToString() => $"({X:0.000}, {Y:0.000}, {Z:0.000})";
    }
}
