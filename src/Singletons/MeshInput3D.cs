/*
 * Holds the same set of inputs as MeshInput2D for a spatial mesh: node points, 3D elements, a
 * SpatialNodeIndex and a PolygonMesh. Nothing is assigned at construction, so each property is
 * null until set, and getters return the stored references rather than copies.
 */
using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;

namespace Singletons
{
    internal class MeshInput3D
    {
        private IList<IPoint3D> nodes;
        private IList<IFemElement3D> elements;
        private SpatialNodeIndex regionMapper;
        private PolygonMesh voronoiMesh;

        internal MeshInput3D()
        {
        }

        internal IList<IPoint3D> Nodes
        {
            get { return this.nodes; }
            set { this.nodes = value; }
        }

        internal IList<IFemElement3D> Elements
        {
            get { return this.elements; }
            set { this.elements = value; }
        }

        internal SpatialNodeIndex RegionMapper
        {
            get { return this.regionMapper; }
            set { this.regionMapper = value; }
        }

        internal PolygonMesh VoronoiMesh
        {
            get { return this.voronoiMesh; }
            set { this.voronoiMesh = value; }
        }
    }
}
