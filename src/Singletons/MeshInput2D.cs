/*
 * Holds the inputs for one planar mesh: node points, 2D elements, a PlanarNodeIndex and a
 * PolygonMesh, each read and replaced through a plain property. The constructor assigns nothing,
 * so every property stays null until a caller sets it.
 */
using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;

namespace Singletons
{
    internal class MeshInput2D
    {
        private IList<IPoint3D> nodes;
        private IList<IFemElement2D> elements;
        private PlanarNodeIndex regionMapper;
        private PolygonMesh voronoiMesh;

        public MeshInput2D()
        {
        }

        internal IList<IPoint3D> Nodes
        {
            // Returns the stored list itself, so edits made through it are seen by every holder.
            get { return this.nodes; }
            set { this.nodes = value; }
        }

        internal IList<IFemElement2D> Elements
        {
            get { return this.elements; }
            set { this.elements = value; }
        }

        internal PlanarNodeIndex RegionMapper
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
