/*
 * Turns the point load impulses of a load case into nodal forces and moments on the solver's
 * analysis model. Both apply methods walk the PointLoadImpulse3D entries and get 3D components
 * scaled by setup.LengthScale. For Force loads with a nonzero Effect, the X/Y pair is passed
 * through VectorTool.SetLength. Each nonzero component then becomes an entry in lc.ForcesInNodes
 * or lc.MomentsInNodes, depending on LoadType. ApplyPointLoads spreads each component over mesh
 * nodes through a FreeLoadMapper, while ApplyPointLoadImpulses puts the whole component on one
 * node, using GetOrAddNode for free loads.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel.AM;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Load;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Spreads each point load over the nodes of the surface mesh closest to its point, using a
        /// FreeLoadMapper rebuilt per load and released before the next one is built.
        /// </summary>
        [Obsolete]
        private void ApplyPointLoads(SolverLoadCase lc, IEnumerable<LoadImpulse3D> loads, bool ignoreGaps, bool ignoreUnbalancedForces)
        {
            // Declared outside the loop so the previous load's mapper can be released before a new
            // one is built, and the last one released after the loop.
            FreeLoadMapper mapper = null;
            foreach (PointLoadImpulse3D loadImpulse3D in loads.OfType<PointLoadImpulse3D>())
            {
                bool flag = UnbalancedForceCheckTool.IsUnbalancedForce(loadImpulse3D, this.nonConformities);
                IPoint3D pointOnPlane = loadImpulse3D.Definition.Point;
                Matrix44 matrix = null;
                // A load with no closest mesh is skipped, and the previous mapper stays alive
                // until a later load or the loop end releases it.
                ISurfaceMesh loadSurface = FindClosestMesh(loadImpulse3D.ElementId, pointOnPlane);
                if (loadSurface != null)
                {
                    if (mapper != null)
                    {
                        mapper.Release();
                    }

                    // Besides the mapper, BuildFemMesh returns the matrix of the mesh's local
                    // frame; when it returns a null mapper the load produces no entries.
                    mapper = this.BuildFemMesh(loadSurface, loadImpulse3D.ElementId, loadSurface.Id, ActivationState.Inactive, out _, out _, out matrix);
                    if (mapper != null)
                    {
                        // The mapper works in the mesh's local frame, so the global load point is
                        // carried into it with the inverse of that matrix.
                        IPoint3D iPoint3D = matrix.InverseTransform(pointOnPlane);
                        LoadImpulse forces = loadImpulse3D.Load.GetForces3D(this.setup.LengthScale);
                        // An Effect with magnitude below 1E-06 counts as zero and leaves the X/Y
                        // components as computed; otherwise the in-plane pair is replaced by the
                        // result of SetLength with Effect, and Z is untouched.
                        if (loadImpulse3D.LoadType == LoadType.Force && !(Math.Abs(loadImpulse3D.Effect) < 1E-06))
                        {
                            Vector vector = new Vector(forces.X, forces.Y);
                            vector = VectorTool.SetLength(vector, loadImpulse3D.Effect);
                            forces.X = vector.X;
                            forces.Y = vector.Y;
                        }

                        // Direction index i is passed to ComputeForces, so the order matters: i=0
                        // carries the X component, i=1 the Y component and i=2 the Z component,
                        // as in ApplyPointLoadImpulses.
                        for (int i = 0; i < 3; i++)
                        {
                            double num = 0.0;
                            switch (i)
                            {
                                case 0:
                                    num = forces.X;
                                    break;
                                case 1:
                                    num = forces.Y;
                                    break;
                                case 2:
                                    num = forces.Z;
                                    break;
                            }

                            // Components with magnitude below 1E-09 are skipped, so no mapper call
                            // is made for an unloaded direction.
                            if (!(Math.Abs(num) < 1E-09))
                            {
                                // Each ForceInNode returned carries a nodal value for direction
                                // index i, derived from the local point and the component, with
                                // 0.00001 as the mapper tolerance.
                                foreach (ForceInNode item in mapper.ComputeForces(new FreeLoadMapper.PointLoad(iPoint3D, num), i, 0.00001))
                                {
                                    // Force loads keep each mapped entry that passes
                                    // IsNonZero(1E-05), stamped with the load case id.
                                    if (loadImpulse3D.LoadType == LoadType.Force && item.IsNonZero(1E-05))
                                    {
                                        item.LoadCaseId = lc.Id;
                                        lc.ForcesInNodes.Add(item);
                                    }

                                    // Moment loads reuse the mapped node, id, direction and value
                                    // in a MomentInNode; load types other than Force and Moment
                                    // add nothing.
                                    if (loadImpulse3D.LoadType != LoadType.Moment || !item.IsNonZero(1E-05))
                                    {
                                        continue;
                                    }

                                    MomentInNode momentInNode = new MomentInNode();
                                    momentInNode.LoadCaseId = lc.Id;
                                    momentInNode.Node = item.Node;
                                    momentInNode.Id = item.Id;
                                    momentInNode.Direction = item.Direction;
                                    momentInNode.Value = item.Value;
                                    lc.MomentsInNodes.Add(momentInNode);
                                }
                            }
                        }
                    }
                }
            }

            // Releases the mapper of the last load processed; it is still null if no mapper was
            // ever built.
            mapper?.Release();
        }

        /// <summary>
        /// Returns the first model node within resolution (default 0.00001) of gapPoint. Otherwise
        /// it creates a node there, adds it to analysisModel.Nodes and records it in PointNodes
        /// under gapPoint.
        /// </summary>
        private AnalysisModel.Node GetOrAddNode(IPoint3D gapPoint, double resolution = 0.00001)
        {
            // The first point within range is returned only if it is an AnalysisModel.Node;
            // otherwise the cast gives null and a new node is created.
            AnalysisModel.Node existing = this.analysisModel.Nodes.FirstOrDefault<IPoint3D>(point => Distance.PointPoint(gapPoint, point) < resolution) as AnalysisModel.Node;
            if (existing != null)
            {
                return existing;
            }

            // The new id is one above the current maximum, so if the largest id is 57 the new node
            // gets 58.
            int id = GetMaxNodeId(this.analysisModel);
            AnalysisModel.Node node2 = new AnalysisModel.Node(gapPoint.X, gapPoint.Y, gapPoint.Z);
            node2.Id = ++id;
            this.analysisModel.Nodes.Add(node2);
            this.PointNodes.Add(gapPoint, node2);
            return node2;
        }

        /// <summary>
        /// Puts each component of a point load on a single node instead of spreading it: a free
        /// node at the load point, or one mesh node near the point or in its cell.
        /// </summary>
        private void ApplyPointLoadImpulses(SolverLoadCase lc, IEnumerable<LoadImpulse3D> loads, bool ignoreGaps, bool ignoreUnbalancedForces)
        {
            foreach (PointLoadImpulse3D loadImpulse in loads.OfType<PointLoadImpulse3D>())
            {
                PointLoadContext context = new PointLoadContext();
                bool flag = UnbalancedForceCheckTool.IsUnbalancedForce(loadImpulse, this.nonConformities);
                context.Location = loadImpulse.Definition.Point;
                Matrix44 matrix = new Matrix44();
                // Placeholder node; it is replaced for free loads, and for mesh loads the lookup
                // below may leave it null, in which case the load adds nothing.
                AnalysisModel.Node item = new AnalysisModel.Node();
                if (loadImpulse.IsFree)
                {
                    item = GetOrAddNode(context.Location);
                }

                ISurfaceMesh surface = FindClosestMesh(loadImpulse.ElementId, context.Location);
                // Loads tied to an element need a mesh and are skipped without one; free loads go
                // on even when no surface is found.
                if (surface == null && !loadImpulse.IsFree)
                {
                    continue;
                }

                if (!loadImpulse.IsFree)
                {
                    LoadTransformContext transformContext = new LoadTransformContext();
                    // nodeMesh maps node keys to mesh nodes, and matrix gives the local frame
                    // whose origin and axes define the plane used below.
                    BuildMeshData(surface, loadImpulse.ElementId, surface.Id, ActivationState.Inactive, out var nodeMesh, out _, out matrix);
                    IPoint3D origin = matrix.Origin;
                    IPoint3D pointOnAxisX = GeomOperation.Add(matrix.Origin, matrix.AxisX);
                    IPoint3D pointOnAxisY = GeomOperation.Add(matrix.Origin, matrix.AxisY);
                    // The load point is expressed in the plane of origin, origin+AxisX and
                    // origin+AxisY, so IsNearPoint compares it in the mesh's own coordinates.
                    transformContext.Point = GeomOperation.TransformToPlane(context.Location, origin, pointOnAxisX, pointOnAxisY);
                    // FirstOrDefault on the pairs yields a default pair whose Value is null when
                    // no node is near, which triggers the cell search.
                    KeyValuePair<int, AnalysisModel.Node> keyValuePair = nodeMesh.FirstOrDefault(transformContext.IsNearPoint);
                    item = keyValuePair.Value;
                    if (item == null)
                    {
                        keyValuePair = nodeMesh.FirstOrDefault(context.IsNodeInCell);
                        item = keyValuePair.Value;
                    }
                }

                // Same component computation and Effect handling as in ApplyPointLoads.
                LoadImpulse forces = loadImpulse.Load.GetForces3D(this.setup.LengthScale);
                if (loadImpulse.LoadType == LoadType.Force && !(Math.Abs(loadImpulse.Effect) < 1E-06))
                {
                    Vector vector = new Vector(forces.X, forces.Y);
                    vector = VectorTool.SetLength(vector, loadImpulse.Effect);
                    forces.X = vector.X;
                    forces.Y = vector.Y;
                }

                // As in ApplyPointLoads, index i maps to X, Y and Z in their natural order.
                for (int i = 0; i < 3; i++)
                {
                    double num = 0.0;
                    switch (i)
                    {
                        case 0:
                            num = forces.X;
                            break;
                        case 1:
                            num = forces.Y;
                            break;
                        case 2:
                            num = forces.Z;
                            break;
                    }

                    if (Math.Abs(num) < 1E-09)
                    {
                        continue;
                    }

                    // Each ForceInNode sets only component i, so forces (0, 5, -2) give two
                    // entries on the same node, Y=5 and Z=-2, while X=0 was skipped above.
                    if (loadImpulse.LoadType == LoadType.Force && item != null)
                    {
                        ForceInNode forceInNode = new ForceInNode();
                        switch (i)
                        {
                            case 0:
                                forceInNode.X = num;
                                break;
                            case 1:
                                forceInNode.Y = num;
                                break;
                            case 2:
                                forceInNode.Z = num;
                                break;
                        }

                        forceInNode.Node = item.Id;
                        forceInNode.LoadCaseId = lc.Id;
                        if (forceInNode.IsNonZero(1E-05))
                        {
                            lc.ForcesInNodes.Add(forceInNode);
                        }
                    }

                    // A Moment load builds a ForceInNode the same way, then copies its Value,
                    // Direction, Node and Id into a MomentInNode.
                    if (loadImpulse.LoadType != LoadType.Moment || item == null)
                    {
                        continue;
                    }

                    ForceInNode forceInNode2 = new ForceInNode();
                    switch (i)
                    {
                        case 0:
                            forceInNode2.X = num;
                            break;
                        case 1:
                            forceInNode2.Y = num;
                            break;
                        case 2:
                            forceInNode2.Z = num;
                            break;
                    }

                    forceInNode2.Node = item.Id;
                    forceInNode2.LoadCaseId = lc.Id;
                    // Only moment components that pass IsNonZero(1E-05) are added to the load
                    // case.
                    if (forceInNode2.IsNonZero(1E-05))
                    {
                        MomentInNode momentInNode = new MomentInNode();
                        momentInNode.Value = forceInNode2.Value;
                        momentInNode.LoadCaseId = lc.Id;
                        momentInNode.Node = forceInNode2.Node;
                        momentInNode.Id = forceInNode2.Id;
                        momentInNode.Direction = forceInNode2.Direction;
                        lc.MomentsInNodes.Add(momentInNode);
                    }
                }
            }
        }
    }
}
