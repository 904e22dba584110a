// Stands in for the Advance Steel API's geometry types (host program's API, not rebuilt):
// plain 3D points, vectors, matrices and polylines that compute what the callers ask of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AdvanceSteel.Geometry
{
    public class Point3d
    {
        public double x, y, z;
        public Point3d() { }
        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Point3d(Point3d p) : this(p.x, p.y, p.z) { }
        public double Distance(Point3d p) => DistanceTo(p);
        public Vector3d GetAsVector() => new Vector3d(x, y, z);
        public void Dispose() { }
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public double DistanceTo(Point3d p) => Math.Sqrt((x - p.x) * (x - p.x) + (y - p.y) * (y - p.y) + (z - p.z) * (z - p.z));
        public bool IsEqualTo(Point3d p, Tolerance tol) => p != null && DistanceTo(p) <= tol.EqualPoint;
        public Point3d TransformBy(Matrix3d m) { var p = m.Apply(x, y, z, 1); x = p[0]; y = p[1]; z = p[2]; return this; }
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.x + v.x, p.y + v.y, p.z + v.z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.x - v.x, p.y - v.y, p.z - v.z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Vector3d
    {
        public double x, y, z;
        public Vector3d() { }
        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Vector3d(Vector3d v) : this(v.x, v.y, v.z) { }
        public Vector3d(Point3d p) : this(p.x, p.y, p.z) { }
        /// <summary>A unit-length copy.</summary>
        public Vector3d Normalized => new Vector3d(this).Normalize();
        public Vector3d Inverse() => Negate();
        public void Dispose() { }
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public double GetLength() => Math.Sqrt(x * x + y * y + z * z);
        public double Length => GetLength();
        public Vector3d Normalize() { double l = GetLength(); if (l > 0) { x /= l; y /= l; z /= l; } return this; }
        public Vector3d Negate() { x = -x; y = -y; z = -z; return this; }
        public double DotProduct(Vector3d v) => x * v.x + y * v.y + z * v.z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        public bool IsParallelTo(Vector3d v) => IsParallelTo(v, Tolerance.Global);
        public bool IsParallelTo(Vector3d v, Tolerance tol)
        {
            double l = GetLength() * v.GetLength();
            return l > 0 && CrossProduct(v).GetLength() / l <= tol.EqualVector;
        }
        public bool IsZeroLength() => GetLength() <= Tolerance.Global.EqualVector;
        public double GetAngleTo(Vector3d v)
        {
            double l = GetLength() * v.GetLength();
            return l > 0 ? Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / l))) : 0;
        }
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.x, -a.y, -a.z);
        public static Vector3d operator *(Vector3d a, double f) => new Vector3d(a.x * f, a.y * f, a.z * f);
        public static Vector3d operator *(double f, Vector3d a) => a * f;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>A coordinate system read into given variables (a weld's system).</summary>
    public class CoordSystem
    {
        public Matrix3d Matrix { get; set; } = new Matrix3d();
        public void GetCoordSystem(ref Point3d origin, ref Vector3d x, ref Vector3d y, ref Vector3d z) => Matrix.GetCoordSystem(out origin, out x, out y, out z);
    }

    /// <summary>Tolerances for comparing points and vectors.</summary>
    public class Tolerance
    {
        public double EqualPoint { get; set; } = 1e-6;
        public double EqualVector { get; set; } = 1e-9;
        public Tolerance() { }
        public static Tolerance Global { get; set; } = new Tolerance();
    }

    /// <summary>A 4x4 transform, row-major; column 3 holds the translation.</summary>
    public class Matrix3d
    {
        internal double[,] m = new double[4, 4] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };
        public Matrix3d() { }
        public Matrix3d(Matrix3d o) { m = (double[,])o.m.Clone(); }
        internal double[] Apply(double a, double b, double c, double w)
        {
            var r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = m[i, 0] * a + m[i, 1] * b + m[i, 2] * c + m[i, 3] * w;
            return r;
        }
        public Matrix3d SetCoordSystem(Point3d origin, Vector3d x, Vector3d y, Vector3d z)
        {
            m = new double[4, 4] { { x.x, y.x, z.x, origin.x }, { x.y, y.y, z.y, origin.y }, { x.z, y.z, z.z, origin.z }, { 0, 0, 0, 1 } };
            return this;
        }
        public void GetCoordinateSystem(out Point3d origin, out Vector3d x, out Vector3d y, out Vector3d z) => GetCoordSystem(out origin, out x, out y, out z);
        public void getCoordSystem(ref Point3d origin, ref Vector3d x, ref Vector3d y, ref Vector3d z) => GetCoordSystem(out origin, out x, out y, out z);
        public void GetCoordSystem(out Point3d origin, out Vector3d x, out Vector3d y, out Vector3d z)
        {
            origin = new Point3d(m[0, 3], m[1, 3], m[2, 3]);
            x = new Vector3d(m[0, 0], m[1, 0], m[2, 0]);
            y = new Vector3d(m[0, 1], m[1, 1], m[2, 1]);
            z = new Vector3d(m[0, 2], m[1, 2], m[2, 2]);
        }
        public Matrix3d Invert()
        {
            // rigid or affine transform: invert the 3x3 part and the translation
            double[,] a = m;
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0]) + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            var r = new double[4, 4];
            r[0, 0] = (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) / det; r[0, 1] = (a[0, 2] * a[2, 1] - a[0, 1] * a[2, 2]) / det; r[0, 2] = (a[0, 1] * a[1, 2] - a[0, 2] * a[1, 1]) / det;
            r[1, 0] = (a[1, 2] * a[2, 0] - a[1, 0] * a[2, 2]) / det; r[1, 1] = (a[0, 0] * a[2, 2] - a[0, 2] * a[2, 0]) / det; r[1, 2] = (a[0, 2] * a[1, 0] - a[0, 0] * a[1, 2]) / det;
            r[2, 0] = (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]) / det; r[2, 1] = (a[0, 1] * a[2, 0] - a[0, 0] * a[2, 1]) / det; r[2, 2] = (a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0]) / det;
            for (int i = 0; i < 3; i++) r[i, 3] = -(r[i, 0] * a[0, 3] + r[i, 1] * a[1, 3] + r[i, 2] * a[2, 3]);
            r[3, 3] = 1;
            m = r;
            return this;
        }
        public Point3d Origin => new Point3d(m[0, 3], m[1, 3], m[2, 3]);
    }
}

namespace Autodesk.AdvanceSteel.Geometry
{
    public class Vector2d
    {
        public double x, y;
        public Vector2d() { }
        public Vector2d(double x, double y) { this.x = x; this.y = y; }
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Length => Math.Sqrt(x * x + y * y);
        public static Vector2d operator *(double f, Vector2d v) => new Vector2d(v.x * f, v.y * f);
    }

    /// <summary>What a polyline vertex holds: its point and, for an arc, the arc's centre and radius.</summary>
    public class VertexInfo
    {
        public enum VertexInfoType { kLine, kArc }
        public VertexInfo() { }
        public VertexInfo(Point3d point) { Point = point; }
        public Point3d Point { get; set; }
        public VertexInfoType Type { get; set; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public VertexInfoType GetVertexType() => Type;
        public Point3d GetPoint3d() => Point;
        /// <summary>The arc's centre (a circle's single vertex is its centre).</summary>
        public Point3d GetCenter() => Center ?? Point;
        public double Bulge() => Radius;
        public Point3d GetPoint() => Point;
        public double GetBulge() => Radius;
        /// <summary>Makes the vertex an arc from start to end around the stored centre.</summary>
        public void SetArcPoints(Point3d start, Point3d end)
        {
            Type = VertexInfoType.kArc;
            Point = end;
            if (Center != null) Radius = Center.DistanceTo(start);
        }
    }

    /// <summary>A polyline: its vertices and, per vertex, whether the segment up to it is an arc.</summary>
    public class Polyline3d
    {
        private readonly List<VertexInfo> vertices = new List<VertexInfo>();
        public Polyline3d() { }
        public Polyline3d(Point3d[] points, VertexInfo[] info, bool closed, bool planar)
        {
            for (int i = 0; i < points.Length; i++)
            {
                var v = info != null && i < info.Length && info[i] != null ? info[i] : new VertexInfo();
                v.Point = points[i];
                vertices.Add(v);
            }
            Closed = closed;
        }
        public bool Closed { get; set; }
        public Point3d[] Vertices => vertices.Select(v => v.Point).ToArray();
        public VertexInfo[] VertexInfo => vertices.ToArray();
        public VertexInfo[] GetVertices() => vertices.ToArray();
        public VertexInfo[] GetVertexesInfo() => vertices.ToArray();
        public bool IsClosed() => Closed;
        public Point3d[] VerticesArray => Vertices;
        public Point3d[] GetPoints() => Vertices;
        public Point3d[] GetVertices3d() => Vertices;
        /// <summary>A circle: one vertex that is an arc around a centre.</summary>
        public bool IsCircular => vertices.Count == 1 && vertices[0].Type == Geometry.VertexInfo.VertexInfoType.kArc;
        public bool IsCircleOrArc() => vertices.Count > 0 && vertices.All(v => v.Type == Geometry.VertexInfo.VertexInfoType.kArc);
        public bool HasHoleEdges() => IsCircular;

        /// <summary>The vertices with every arc replaced by points 15 degrees apart.</summary>
        public Point3d[] GetApproxPolyFromPolyline()
        {
            var result = new List<Point3d>();
            for (int i = 0; i < vertices.Count; i++)
            {
                var v = vertices[i];
                if (i > 0 && v.Type == Geometry.VertexInfo.VertexInfoType.kArc && v.Center != null)
                {
                    Point3d a = vertices[i - 1].Point, b = v.Point, c = v.Center;
                    Vector3d ra = a - c, rb = b - c;
                    double angle = ra.GetAngleTo(rb);
                    int n = Math.Max(1, (int)Math.Ceiling(angle / (Math.PI / 12)));
                    Vector3d normal = ra.CrossProduct(rb);
                    Vector3d perp = normal.IsZeroLength() ? new Vector3d() : normal.Normalize().CrossProduct(ra);
                    for (int k = 1; k < n; k++)
                    {
                        double t = angle * k / n;
                        result.Add(c + ra * Math.Cos(t) + perp * Math.Sin(t));
                    }
                }
                result.Add(new Point3d(v.Point));
            }
            return result.ToArray();
        }

        public bool IsEqualTo(Polyline3d other, Tolerance tol)
        {
            if (other == null || other.vertices.Count != vertices.Count) return false;
            for (int i = 0; i < vertices.Count; i++)
                if (!vertices[i].Point.IsEqualTo(other.vertices[i].Point, tol)) return false;
            return true;
        }

        /// <summary>Whether the other polyline lies in this polyline's plane.</summary>
        public bool IsInPlane(Polyline3d other)
        {
            if (!TryGetPlane(out Point3d origin, out Vector3d normal)) return false;
            return other.vertices.All(v => Math.Abs((v.Point - origin).DotProduct(normal)) <= Tolerance.Global.EqualPoint);
        }

        private bool TryGetPlane(out Point3d origin, out Vector3d normal)
        {
            origin = vertices.Count > 0 ? vertices[0].Point : null;
            normal = null;
            for (int i = 1; i < vertices.Count; i++)
                for (int j = i + 1; j < vertices.Count; j++)
                {
                    var n = (vertices[i].Point - origin).CrossProduct(vertices[j].Point - origin);
                    if (!n.IsZeroLength()) { normal = n.Normalize(); return true; }
                }
            return false;
        }

        /// <summary>The point of the polyline's straight segments nearest to p.</summary>
        public Point3d GetClosestPointTo(Point3d p) => GetClosestPointTo(p, ref unusedParameter);
        private static double unusedParameter;

        /// <summary>The nearest point; parameter gets its position: segment index plus the fraction along it.</summary>
        public Point3d GetClosestPointTo(Point3d p, ref double parameter)
        {
            Point3d best = null;
            double bestDist = double.MaxValue;
            int count = vertices.Count;
            for (int i = 0; i < count; i++)
            {
                if (i == count - 1 && !Closed && count > 1) break;
                Point3d a = vertices[i].Point, b = vertices[(i + 1) % count].Point;
                Vector3d ab = b - a;
                double len2 = ab.DotProduct(ab);
                double t = len2 > 0 ? Math.Max(0, Math.Min(1, (p - a).DotProduct(ab) / len2)) : 0;
                var q = a + ab * t;
                double d = q.DistanceTo(p);
                if (d < bestDist) { bestDist = d; best = q; parameter = i + t; }
            }
            return best;
        }

    }
}
