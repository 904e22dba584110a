// Stands in for the Triangle.NET meshing library: a mesh of numbered vertices and triangles, and a
// polygon that triangulates its outline (ear clipping, no refinement) into such a mesh.
using System;
using System.Collections.Generic;
using System.Linq;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using TriangleNet.Topology;

namespace TriangleNet.Geometry
{
    public class Vertex
    {
        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public int ID { get; set; }

        public double X { get; }

        public double Y { get; }
    }

    /// <summary>A simple polygon (no holes, not self-intersecting) given by its outline.</summary>
    public class Polygon
    {
        public List<Vertex> Points { get; } = new List<Vertex>();

        public void Add(Vertex vertex) => Points.Add(vertex);

        /// <summary>Splits the outline into triangles by ear clipping; the vertices are numbered from 0 in outline order.</summary>
        public IMesh Triangulate()
        {
            var vertices = Points.ToList();
            for (int i = 0; i < vertices.Count; i++)
                vertices[i].ID = i;
            var triangles = new List<Triangle>();
            var ring = Enumerable.Range(0, vertices.Count).ToList();
            double area = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                Vertex a = vertices[ring[i]], b = vertices[ring[(i + 1) % ring.Count]];
                area += a.X * b.Y - b.X * a.Y;
            }
            if (area < 0) ring.Reverse();
            while (ring.Count > 3)
            {
                bool clipped = false;
                for (int i = 0; i < ring.Count && !clipped; i++)
                {
                    Vertex prev = vertices[ring[(i + ring.Count - 1) % ring.Count]], cur = vertices[ring[i]], next = vertices[ring[(i + 1) % ring.Count]];
                    if (Cross(prev, cur, next) <= 0) continue;
                    if (ring.Any(k => k != prev.ID && k != cur.ID && k != next.ID && Inside(vertices[k], prev, cur, next))) continue;
                    triangles.Add(new Triangle(prev, cur, next));
                    ring.RemoveAt(i);
                    clipped = true;
                }
                if (!clipped) throw new InvalidOperationException("The outline cannot be triangulated: it is not a simple polygon.");
            }
            if (ring.Count == 3)
                triangles.Add(new Triangle(vertices[ring[0]], vertices[ring[1]], vertices[ring[2]]));
            return new Mesh(vertices, triangles);
        }

        private static double Cross(Vertex a, Vertex b, Vertex c) => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);

        private static bool Inside(Vertex p, Vertex a, Vertex b, Vertex c) => Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
    }
}

namespace TriangleNet.Topology
{
    public class Triangle
    {
        private readonly Vertex[] _vertices;

        public Triangle(Vertex v0, Vertex v1, Vertex v2) => _vertices = new[] { v0, v1, v2 };

        public Vertex GetVertex(int index) => _vertices[index];

        public int GetVertexID(int index) => _vertices[index].ID;
    }
}

namespace TriangleNet.Meshing
{
    public interface IMesh
    {
        ICollection<Vertex> Vertices { get; }

        ICollection<Triangle> Triangles { get; }
    }
}

namespace TriangleNet
{
    public class Mesh : IMesh
    {
        public Mesh(IEnumerable<Vertex> vertices, IEnumerable<Triangle> triangles)
        {
            Vertices = vertices.ToList();
            Triangles = triangles.ToList();
        }

        public ICollection<Vertex> Vertices { get; }

        public ICollection<Triangle> Triangles { get; }
    }
}
