/*
 * Same layout as PolygonMesh but with 3D elements. The int-keyed vertices, the nodes and the
 * elements are each made empty at construction and exposed read-only, so they are filled in place
 * rather than replaced.
 */
using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;

namespace Singletons
{
    internal class VolumeMesh
    {
        private readonly IDictionary<int, IVertex> vertices =
            new Dictionary<int, IVertex>();

        private readonly IList<INode> nodes = new List<INode>();

        private readonly IList<IFemElement3D> elements =
            new List<IFemElement3D>();

        internal VolumeMesh()
        {
        }

        internal IDictionary<int, IVertex> Vertices
        {
            get { return this.vertices; }
        }

        internal IList<INode> Nodes
        {
            get { return this.nodes; }
        }

        internal IList<IFemElement3D> Elements
        {
            get { return this.elements; }
        }
    }
}
