// Stands in for the Tekla Structures API's solid of a model object (host program's API, not rebuilt):
// faces made of loops of vertices, as a test builds them (the program computes them from the part).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    public class Solid
    {
        public enum SolidCreationTypeEnum
        {
            NORMAL,
            FITTED,
            PLANECUTTED,
            HIGH_ACCURACY,
        }

        public List<Face> Faces { get; } = new List<Face>();

        public Point MinimumPoint => Bound(System.Math.Min);

        public Point MaximumPoint => Bound(System.Math.Max);

        public FaceEnumerator GetFaceEnumerator() => new FaceEnumerator(Faces);

        /// <summary>Bounds are read in the current work plane, as the program gives them.</summary>
        private Point Bound(System.Func<double, double, double> pick)
        {
            CoordinateSystem plane = new Model().GetWorkPlaneHandler().GetCurrentTransformationPlane().CoordinateSystem;
            Vector ex = plane.AxisX.GetNormal();
            Vector ey = plane.AxisY.GetNormal();
            Vector ez = Vector.Cross(ex, ey);
            List<Point> points = Faces.SelectMany(f => f.Loops).SelectMany(l => l.Vertices)
                .Select(p => new Vector(p - plane.Origin))
                .Select(v => new Point(Vector.Dot(v, ex), Vector.Dot(v, ey), Vector.Dot(v, ez)))
                .ToList();
            if (points.Count == 0)
            {
                return new Point();
            }

            return new Point(points.Select(p => p.X).Aggregate(pick), points.Select(p => p.Y).Aggregate(pick), points.Select(p => p.Z).Aggregate(pick));
        }
    }
}

namespace Tekla.Structures.Solid
{
    public class Face
    {
        public Face()
        {
        }

        public Face(Vector normal, params Loop[] loops)
        {
            Normal = normal;
            Loops.AddRange(loops);
        }

        public Vector Normal { get; set; } = new Vector();

        public List<Loop> Loops { get; } = new List<Loop>();

        public LoopEnumerator GetLoopEnumerator() => new LoopEnumerator(Loops);
    }

    public class Loop
    {
        public Loop()
        {
        }

        public Loop(params Point[] vertices)
        {
            Vertices.AddRange(vertices);
        }

        public List<Point> Vertices { get; } = new List<Point>();

        public VertexEnumerator GetVertexEnumerator() => new VertexEnumerator(Vertices);
    }

    /// <summary>Walks a list, as the program's enumerators do (Current after MoveNext).</summary>
    public abstract class ListEnumerator<T> : IEnumerator
        where T : class
    {
        private readonly List<T> items;
        private int index = -1;

        protected ListEnumerator(IEnumerable<T> items)
        {
            this.items = items.ToList();
        }

        public T Current => index >= 0 && index < items.Count ? items[index] : null;

        object IEnumerator.Current => Current;

        public bool MoveNext() => ++index < items.Count;

        public void Reset() => index = -1;
    }

    public class FaceEnumerator : ListEnumerator<Face>
    {
        public FaceEnumerator(IEnumerable<Face> faces)
            : base(faces)
        {
        }
    }

    public class LoopEnumerator : ListEnumerator<Loop>
    {
        public LoopEnumerator(IEnumerable<Loop> loops)
            : base(loops)
        {
        }
    }

    public class VertexEnumerator : ListEnumerator<Point>
    {
        public VertexEnumerator(IEnumerable<Point> vertices)
            : base(vertices)
        {
        }
    }
}
