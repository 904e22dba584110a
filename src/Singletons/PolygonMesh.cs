/*
 * Groups the int-keyed vertices, the nodes and the polygon elements of one mesh. Each collection
 * is created empty along with the object and has no setter, so callers fill it in place but cannot
 * swap it out.
 */
using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;

namespace Singletons
{
    internal class PolygonMesh
    {
        /// <summary>
        /// Calling Add with a key already present throws, while the indexer overwrites the entry.
        /// </summary>
        private readonly IDictionary<int, IVertex> vertices =
            new Dictionary<int, IVertex>();

        private readonly IList<INode> nodes = new List<INode>();

        private readonly IList<IFemElement2DPoly> elements =
            new List<IFemElement2DPoly>();

        internal PolygonMesh()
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

        internal IList<IFemElement2DPoly> Elements
        {
            get { return this.elements; }
        }
    }
}
