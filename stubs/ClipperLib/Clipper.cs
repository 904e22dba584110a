// Stands in for the ClipperLib polygon-clipping library: its option enums, integer points, and
// the clipper and offsetter, which hand the work on to the Clipper2 package.
using System.Collections.Generic;
using System.Linq;
using C2 = Clipper2Lib;

namespace ClipperLib
{
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor }

    public enum PolyType
    {
        ptSubject,
        ptClip,
        Subject = ptSubject
    }

    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative }

    public enum JoinType { jtSquare, jtRound, jtMiter }

    public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound }

    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public IntPoint(double x, double y) : this((long)System.Math.Round(x), (long)System.Math.Round(y)) { }

        public override string ToString() => $"{X},{Y}";
    }

    /// <summary>Boolean operations on integer polygons: add subject and clip paths, then execute.</summary>
    public class Clipper
    {
        private readonly C2.Paths64 _subjects = new C2.Paths64();
        private readonly C2.Paths64 _openSubjects = new C2.Paths64();
        private readonly C2.Paths64 _clips = new C2.Paths64();

        public bool AddPath(List<IntPoint> path, PolyType polyType, bool closed)
        {
            if (path == null || path.Count < (closed ? 3 : 2)) return false;
            C2.Path64 p = ToPath64(path);
            if (polyType == PolyType.ptClip)
            {
                if (!closed) return false;
                _clips.Add(p);
            }
            else if (closed) _subjects.Add(p);
            else _openSubjects.Add(p);
            return true;
        }

        public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
        {
            bool any = false;
            foreach (List<IntPoint> path in paths)
                any |= AddPath(path, polyType, closed);
            return any;
        }

        public void Clear()
        {
            _subjects.Clear();
            _openSubjects.Clear();
            _clips.Clear();
        }

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType = PolyFillType.pftEvenOdd, PolyFillType clipFillType = PolyFillType.pftEvenOdd)
        {
            solution.Clear();
            var c = new C2.Clipper64();
            c.AddSubject(_subjects);
            c.AddOpenSubject(_openSubjects);
            c.AddClip(_clips);
            var closed = new C2.Paths64();
            var open = new C2.Paths64();
            if (!c.Execute(ToClipType(clipType), ToFillRule(subjFillType), closed, open)) return false;
            solution.AddRange(closed.Select(FromPath64));
            solution.AddRange(open.Select(FromPath64));
            return true;
        }

        internal static C2.Path64 ToPath64(List<IntPoint> path) => new C2.Path64(path.Select(p => new C2.Point64(p.X, p.Y)));

        internal static List<IntPoint> FromPath64(C2.Path64 path) => path.Select(p => new IntPoint(p.X, p.Y)).ToList();

        private static C2.ClipType ToClipType(ClipType t)
        {
            switch (t)
            {
                case ClipType.ctIntersection: return C2.ClipType.Intersection;
                case ClipType.ctUnion: return C2.ClipType.Union;
                case ClipType.ctDifference: return C2.ClipType.Difference;
                default: return C2.ClipType.Xor;
            }
        }

        private static C2.FillRule ToFillRule(PolyFillType f)
        {
            switch (f)
            {
                case PolyFillType.pftNonZero: return C2.FillRule.NonZero;
                case PolyFillType.pftPositive: return C2.FillRule.Positive;
                case PolyFillType.pftNegative: return C2.FillRule.Negative;
                default: return C2.FillRule.EvenOdd;
            }
        }
    }

    /// <summary>Offsets (inflates or shrinks) integer paths by a distance.</summary>
    public class ClipperOffset
    {
        private readonly List<(List<IntPoint> Path, JoinType Join, EndType End)> _paths = new List<(List<IntPoint>, JoinType, EndType)>();

        public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
        {
            MiterLimit = miterLimit;
            ArcTolerance = arcTolerance;
        }

        public double MiterLimit { get; set; }

        public double ArcTolerance { get; set; }

        public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType) => _paths.Add((path, joinType, endType));

        public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
        {
            foreach (List<IntPoint> path in paths)
                AddPath(path, joinType, endType);
        }

        public void Clear() => _paths.Clear();

        public void Execute(ref List<List<IntPoint>> solution, double delta)
        {
            var offset = new C2.ClipperOffset(MiterLimit, ArcTolerance);
            foreach (var (path, join, end) in _paths)
                offset.AddPath(Clipper.ToPath64(path), ToJoinType(join), ToEndType(end));
            var result = new C2.Paths64();
            offset.Execute(delta, result);
            solution = result.Select(Clipper.FromPath64).ToList();
        }

        private static C2.JoinType ToJoinType(JoinType j)
        {
            switch (j)
            {
                case JoinType.jtRound: return C2.JoinType.Round;
                case JoinType.jtMiter: return C2.JoinType.Miter;
                default: return C2.JoinType.Square;
            }
        }

        private static C2.EndType ToEndType(EndType e)
        {
            switch (e)
            {
                case EndType.etClosedPolygon: return C2.EndType.Polygon;
                case EndType.etClosedLine: return C2.EndType.Joined;
                case EndType.etOpenButt: return C2.EndType.Butt;
                case EndType.etOpenSquare: return C2.EndType.Square;
                default: return C2.EndType.Round;
            }
        }
    }
}
