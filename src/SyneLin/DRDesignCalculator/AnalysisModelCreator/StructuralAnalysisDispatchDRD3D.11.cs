/*
 * Turns line load impulses into nodal forces on a solver load case. Each line impulse yields face
 * meshes, and each mesh is matched to model parts and surfaces; only the matches with the smallest
 * surface area take the load. For each such match a FreeLoadMapper is built, and the impulse is
 * divided by the distance between the mesh's second and third origin vertices. Each triangle of a
 * two-cell mesh then gets a linear load for each nonzero component. The resulting nodal forces
 * that are not near zero are copied into the load case's LoadFromNodes, keyed by the load case id.
 */
using SyneLin.DRDesign;
using CI.Geometry3D;
using System.Collections.Generic;
using System.Linq;
using static SyneLin.DRDesign.DRModel3DHelper;
using AnalysisModel;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign.Nonconformity;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Add Line Load Impulse to Solver Load Case
        /// </summary>
        /// <param name="loadCase">load case</param>
        /// <param name="impulses">Load Impuleses</param>
        private void ApplyLineLoadImpulses(SolverLoadCase loadCase, IEnumerable<LoadImpulse3D> impulses)
        {
            // Only impulses of type LineLoadImpulse3D are handled here; any other impulse type in
            // the sequence is passed over by OfType.
            using (var lineLoadImpulses = impulses.OfType<LineLoadImpulse3D>().GetEnumerator())
            {
                while (lineLoadImpulses.MoveNext())
                {
                    var loadImpulse = lineLoadImpulses.Current;
                    var meshCollection = loadImpulse.GetMesh();
                    using (var faceMeshEnumerator = meshCollection.GetEnumerator())
                    {
                        while (faceMeshEnumerator.MoveNext())
                        {
                            var mesh = faceMeshEnumerator.Current;
                            IList<PartVsSurfaceDescriptor> partsVsSurfaces;
                            // BuildPartDescriptors fills partsVsSurfaces with the parts and
                            // surfaces of the model that this mesh maps onto. Passing
                            // default(TypeOfSelection) uses the zero value of that enum.
                            BuildPartDescriptors(mesh, this.model, default(TypeOfSelection), out partsVsSurfaces);
                            // A mesh that matches no part adds no forces, so the loop moves on to
                            // the next mesh.
                            if (!partsVsSurfaces.Any())
                            {
                                // there is not  any part on face mash;
                                continue;
                            }

                            // When several surfaces match, only those with the smallest area are
                            // loaded. For example, areas 4.0, 2.5 and 2.5 give a minArea of 2.5,
                            // so both of the 2.5 surfaces are loaded.
                            double minArea = partsVsSurfaces.Min((PartVsSurfaceDescriptor part) => part.SurfaceMesh.GetArea());
                            // Ties on minArea are kept, and each tied part gets the full load in
                            // turn, so an equal tie applies the load once per tied surface.
                            using (IEnumerator<PartVsSurfaceDescriptor> containSurfaceEnumerator = (from part in partsVsSurfaces
                                                                                                   where part.SurfaceMesh.GetArea() == minArea
                                                                                                   select part).ToList().GetEnumerator())
                            {
                                while (containSurfaceEnumerator.MoveNext())
                                {
                                    var part = containSurfaceEnumerator.Current;
                                    IDictionary<int, Node> nodeMap = null;
                                    IList<WelmeVan.Cell> cells;
                                    Matrix44 out_of_face;
                                    // The mapper is built for this mesh on the chosen part and
                                    // surface. out_of_face is the matrix used below to bring the
                                    // cell vertices into the mapper's frame.
                                    FreeLoadMapper femMesh = BuildFemMesh(mesh, part.PartId, part.SurfaceId, ActivationState.Inactive, out nodeMap, out cells, out out_of_face);
                                    IPoint3D p2 = mesh.GetOriginVertex3d(1);
                                    IPoint3D p3 = mesh.GetOriginVertex3d(2);
                                    var v2 = p3 - p2;
                                    // v2len is the length of the edge from origin vertex 1 to
                                    // origin vertex 2, and every load value is divided by it. For
                                    // example, a load X of 10 with v2len 2 gives 5.
                                    double v2len = v2.Length();
                                    for (int i = 0; i < mesh.GetCellCount(); i++)
                                    {
                                        // The cell count is the same on every pass, so a mesh that
                                        // does not have exactly two cells adds nothing at all.
                                        if (mesh.GetCellCount() != 2)
                                        {
                                            continue;
                                        }

                                        // Only impulses whose LoadType equals the zero value of
                                        // the enum are applied; every other type is skipped for
                                        // each cell.
                                        if (loadImpulse.LoadType != default(LoadType))
                                        {
                                            continue;
                                        }

                                        LoadImpulse loadImpulseStart = new LoadImpulse(loadImpulse.LoadImpulse.X, loadImpulse.LoadImpulse.Y, loadImpulse.LoadImpulse.Z) / v2len;
                                        LoadImpulse loadImpulseEnd = new LoadImpulse(loadImpulse.LoadImpulseEnd.X, loadImpulse.LoadImpulseEnd.Y, loadImpulse.LoadImpulseEnd.Z) / v2len;
                                        // Impulses whose LoadDirection is the zero value of the
                                        // enum are re-expressed in a frame built on the current
                                        // triangle before use.
                                        bool isDefaultDirection = loadImpulse.LoadDirection == default(LoadDirection);

                                        IPoint3D v1Start = mesh.GetVertex3d(i, 0);
                                        IPoint3D v1End = mesh.GetVertex3d(i, 1);
                                        IPoint3D v2End = mesh.GetVertex3d(i, 2);
                                        var V12 = (v1End - v1Start);
                                        var layU = V12.Normal();
                                        V12 = (v2End - v1Start);
                                        var layV = V12.Normal();
                                        // The local frame has its origin at the cell's first
                                        // vertex, with axes toward the second and third vertices.
                                        // Both end loads are negated, rotated into this frame and
                                        // then divided by v2len, which replaces the plain scaled
                                        // values set above.
                                        if (isDefaultDirection)
                                        {
                                            var localLCSInFace = new Matrix44(v1Start, layU, layV);
                                            var reversedStart = new Vector3D(-loadImpulse.LoadImpulse.X, -loadImpulse.LoadImpulse.Y, -loadImpulse.LoadImpulse.Z);
                                            var reversedEnd = new Vector3D(-loadImpulse.LoadImpulseEnd.X, -loadImpulse.LoadImpulseEnd.Y, -loadImpulse.LoadImpulseEnd.Z);
                                            var V1LCS = localLCSInFace.RotateInverseVector(reversedStart);
                                            var V2LCS = localLCSInFace.RotateInverseVector(reversedEnd);
                                            loadImpulseStart = new LoadImpulse(V1LCS.DirectionX, V1LCS.DirectionY, V1LCS.DirectionZ) / v2len;
                                            loadImpulseEnd = new LoadImpulse(V2LCS.DirectionX, V2LCS.DirectionY, V2LCS.DirectionZ) / v2len;
                                        }

                                        // The three vertices of the triangle are mapped with
                                        // out_of_face, so the TriangleLoad is expressed in the
                                        // same frame as femMesh.
                                        var loc_v0start = out_of_face.TransformPoint(v1Start);
                                        var loc_v0end = out_of_face.TransformPoint(v1End);
                                        var loc_v0v = out_of_face.TransformPoint(v2End);
                                        // Each of the three load components (X, Y, Z) is passed to
                                        // ComputeForces on its own, with j as the component index.
                                        for (int j = 0; j < 3; j++)
                                        {
                                            var startValue = 0.0;
                                            var endValue = 0.0;
                                            switch (j)
                                            {
                                                case 0:
                                                    startValue = loadImpulseStart.X;
                                                    endValue = loadImpulseEnd.X;
                                                    break;
                                                case 1:
                                                    startValue = loadImpulseStart.Y;
                                                    endValue = loadImpulseEnd.Y;
                                                    break;
                                                case 2:
                                                    startValue = loadImpulseStart.Z;
                                                    endValue = loadImpulseEnd.Z;
                                                    break;
                                            }

                                            // A component whose start and end values are both
                                            // within 1e-9 of zero is skipped, so it adds no
                                            // forces.
                                            if (startValue.EqualZero(1e-9) && endValue.EqualZero(1e-9))
                                            {
                                                continue;
                                            }

                                            // These are the load values at the three triangle
                                            // vertices. Cell 0 gets start, end and end, while cell
                                            // 1 gets start, end and start, so the third vertex
                                            // takes the end value in the first triangle and the
                                            // start value in the second. Because only two cells
                                            // reach here, any other index would leave all three
                                            // values at zero.
                                            var v1start = 0.0; var v1end = 0.0; var v2value = 0.0;
                                            if (i == 0)
                                            {
                                                v1start = startValue;
                                                v1end = endValue;
                                                v2value = endValue;
                                            }

                                            if (i == 1)
                                            {
                                                v1start = startValue;
                                                v1end = endValue;
                                                v2value = startValue;
                                            }

                                            // ComputeForces spreads the linear triangle load for
                                            // component j over the mapper's nodes and returns one
                                            // ForceInNode for each affected node.
                                            var dictOutOfPlens = femMesh.ComputeForces(new FreeLoadMapper.TriangleLoad
                                            (loc_v0start, loc_v0end, loc_v0v, v1start, v1end, v2value), j, 0.00001);
                                            foreach (ForceInNode force in dictOutOfPlens)
                                            {
                                                // Forces whose components are all within 0.00001 of
                                                // zero are dropped, so they add no entries to the
                                                // load case.
                                                if (force.IsOrigin(0.00001))
                                                {
                                                    continue;
                                                }

                                                // The key is set on the returned force first, so the
                                                // copy made below carries the load case id.
                                                force.SetKey(loadCase.Id);

                                                // A new ForceInNode is filled with the key, the
                                                // three components and the node id, and this copy is
                                                // what goes into LoadFromNodes.
                                                ForceInNode node = new ForceInNode();
                                                node.SetKey(force.GetKey());
                                                node.F1 = force.F1;
                                                node.F2 = force.F2;
                                                node.F3 = force.F3;
                                                node.NodeId = force.NodeId;
                                                loadCase.LoadFromNodes.Add(node);
                                            }
                                        }
                                    }

                                    // The mapper is disposed once every cell of this surface has
                                    // been processed, before the next tied part builds its own
                                    // mapper.
                                    if (femMesh != null)
                                    {
                                        femMesh.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
