/*
 * Builds the finite-element representation of a loaded area, or of a single node, as new nodes in
 * the XY plane at z = 0, and ties each new node to the existing model through weld-type
 * multi-point constraints. BuildSegmentWithElements divides a four-cornered area into columns,
 * each carrying a chain of truss elements whose thickness tapers along the column.
 * BuildStraightNodes only places a straight row of nodes across a given direction. Both share the
 * instance's node counter, model and property registries, and both weight each constraint by
 * mapping a unit point load through the supplied FreeLoadMapper and rescaling the forces to sum to
 * one.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator {
    using System.Collections.Generic;
    using System.Windows;
    using System.Linq;
    using System;
    using CI;
    using SyneLin.DRDesign;
    using AnalysisModel;
    using Singletons;
    
    
    public partial class StructuralAnalysisDispatchDRD {
        
        /// <summary>
        /// Returns only the base node of each column, which lies on the Points[0] to Points[1]
        /// edge; the chain nodes inside the columns are constrained but not returned. The
        /// physicalTypes dictionary is read and extended in place, so passing the same instance
        /// across calls reuses entries with the same material id and thickness.
        /// </summary>
        private System.Collections.Generic.IList<AnalysisModel.Node> BuildSegmentWithElements(LoadedAreaInfo loadedArea, double elementSize, global::SyneLin.DRDesign.DRMaterial material, System.Collections.Generic.IDictionary<System.Tuple<int, double>, global::AnalysisModel.PhysicalType1DGeneral> physicalTypes, FreeLoadMapper forceMapper) {
            System.Collections.Generic.List<global::AnalysisModel.Node> nodesForMpcs = new System.Collections.Generic.List<global::AnalysisModel.Node>();
            double num2;
            double weldStepWidth;
            int numberOfSteps;
            double stepWidth;
            // num2 is the length of the Points[3] to Points[2] edge, and length is the length of
            // the Points[0] to Points[1] edge.
            global::System.Windows.Vector vector = global::System.Windows.Point.Subtract(loadedArea.Points[2], loadedArea.Points[3]);
            num2 = vector.Length;
            vector = global::System.Windows.Point.Subtract(loadedArea.Points[0], loadedArea.Points[1]);
            double length = vector.Length;
            weldStepWidth = this.ComputeStepLength(1.0/3.0, elementSize, num2, 1);
            numberOfSteps = ((int)(num2 / weldStepWidth));
            stepWidth = length / numberOfSteps;
            // The step count comes from the first edge, then both widths are recomputed from it so
            // both edges split into the same number of equal steps; for example num2 = 10 with a
            // first estimate of 3 gives 3 steps, a weld width of 10/3 and a stepWidth of length/3.
            weldStepWidth = num2 / numberOfSteps;
            global::System.Windows.Vector centralLineDirection = global::System.Windows.Point.Subtract(loadedArea.Points[1], loadedArea.Points[0]);
            centralLineDirection.Normalize();
            global::System.Windows.Vector num4 = global::System.Windows.Point.Subtract(loadedArea.Points[2], loadedArea.Points[3]);
            num4.Normalize();
            global::System.Windows.Point referencePoint = loadedArea.Points[0];
            global::System.Windows.Point point3 = loadedArea.Points[3];
            // empty is the perpendicular of the central line, reversed; the distance from
            // Points[0] to the point Planes.Plane returns sets num5, and ComputeStepLength with
            // factor 2/3 turns it into num7 truss segments per column.
            global::System.Windows.Vector empty = global::System.Windows.Vector.Multiply(CI.Math.Vectors.Perpendicular(centralLineDirection), -1.0);
            global::System.Windows.Point planeNormalVector = CI.Math.Planes.Plane(referencePoint, empty, point3, num4);
            global::System.Windows.Vector vector3 = global::System.Windows.Point.Subtract(referencePoint, planeNormalVector);
            double num5 = vector3.Length;
            double num6 = this.ComputeStepLength(2.0/3.0, elementSize, num5, 0);
            int num7 = ((int)(num5 / num6));
            double num8 = loadedArea.FirstPlate.Thickness;
            int i;
            double currentWidth;
            double num11;
            global::System.Windows.Point local7;
            global::System.Windows.Vector num13;
            global::System.Windows.Point num15;
            global::AnalysisModel.Node test2;
            int j;
            global::System.Windows.Point point5;
            double num19;
            bool flag4;
            AnalysisModel.Node test4;
            global::AnalysisModel.FemElement1D beam;
            global::System.Collections.Generic.List<AnalysisModel.Node>.Enumerator enumerator2;
            global::AnalysisModel.Node testNode;
            global::System.Collections.Generic.IList<AnalysisModel.ForceInNode> forceInNodes;
            global::System.Collections.Generic.IList<AnalysisModel.IMpc> list5;
            // When the first plate has no thickness above zero (tolerance 1e-8), nothing is added
            // to the model and an empty list is returned.
            if (CI.Math.Doubles.IsGreater(num8, 0.0, 1E-08)) {
                // The plate thickness is shared out over the steps, one part per column.
                num8 = (num8 / numberOfSteps);
                empty.Normalize();
                System.Collections.Generic.List<global::AnalysisModel.Node> testNodes = new System.Collections.Generic.List<global::AnalysisModel.Node>();
                // The loop runs numberOfSteps + 1 times, so the first column joins Points[0] to
                // Points[3] and the last joins Points[1] to Points[2].
                for (i = 0; (i <= numberOfSteps); i = (i + 1)) {
                    currentWidth = (i * stepWidth);
                    num11 = (i * weldStepWidth);
                    local7 = global::System.Windows.Point.Add(referencePoint, global::System.Windows.Vector.Multiply(centralLineDirection, currentWidth));
                    // num13 is the column vector from the base point on the first edge to the
                    // matching point on the opposite edge.
                    num13 = global::System.Windows.Point.Subtract(global::System.Windows.Point.Add(point3, global::System.Windows.Vector.Multiply(num4, num11)), local7);
                    num15 = local7;
                    test2 = new global::AnalysisModel.Node(num15.X, num15.Y, 0.0);
                    this.nodeCounter = (this.nodeCounter + 1);
                    test2.Id = this.nodeCounter;
                    this.analysisModel.Nodes.Add(test2);
                    testNodes.Add(test2);
                    nodesForMpcs.Add(test2);
                    // num16 is the cosine between the column and the unit vector empty, because
                    // the WPF Vector product is a dot product; dividing by it below thickens
                    // inclined columns.
                    double num16 = global::System.Windows.Vector.Multiply(num13, empty)/num13.Length;
                    for (j = 0; (j < num7); j = (j + 1)) {
                        point5 = global::System.Windows.Point.Add(local7, global::System.Windows.Vector.Multiply(num13, ((double)(j + 1)/num7)));
                        // Thickness tapers linearly along the column: with num7 = 3, the three
                        // segments get 3/3, 2/3 and 1/3 of num8.
                        num19 = (num8*((double)(num7 - j)/num7));
                        // The two end columns stand for only half a step of plate width, so their
                        // thickness is halved.
                        if (((i == 0) 
                                    || (i == numberOfSteps))) {
                            num19 = (num19 / 2.0);
                        }
                        num19 = (num19 / num16);
                        global::AnalysisModel.MaterialIso local11;
                        // If the material has no entry in materialIsoMap, this column gets no
                        // chain nodes or elements, leaving only its base node.
                        flag4 = this.materialIsoMap.TryGetValue(material, out local11);
                        if (flag4) {
                            global::AnalysisModel.PhysicalType1DGeneral local10;
                            // The lookup keys on material id and the exact double thickness, so
                            // thicknesses that differ only by rounding create separate entries.
                            if ((physicalTypes.TryGetValue(System.Tuple.Create<int, double>(local11.Id, num19), out local10) == false)) {
                                local10 = new global::AnalysisModel.PhysicalType1DGeneral();
                                local10.Id = this.beamPropertyIds.GetNextId();
                                local10.MaterialId = local11.Id;
                                local10.Thickness = num19;
                                this.analysisModel.PhysicalTypes.Add(local10);
                                this.beamPropertyIds.Register(local10, local10.Id);
                                physicalTypes.Add(System.Tuple.Create<int, double>(local11.Id, num19), local10);
                            }
                            test4 = new global::AnalysisModel.Node(point5.X, point5.Y, 0.0);
                            this.nodeCounter = (this.nodeCounter + 1);
                            test4.Id = this.nodeCounter;
                            this.analysisModel.Nodes.Add(test4);
                            testNodes.Add(test4);
                            // Each truss joins the previous chain node to the new one; node ids
                            // come from nodeCounter, while element ids come from
                            // cBushPropertySetter.
                            beam = new global::AnalysisModel.FemElement1D(global::AnalysisModel.FemElement1DType.Truss);
                            beam.Id = this.cBushPropertySetter.GetNextId();
                            beam.Node1 = test2.Id;
                            beam.Node2 = test4.Id;
                            beam.PhysicalTypeId = local10.Id;
                            beam.Lcs = global::AnalysisModelCreator.Extensions.GlobalCsTo1DLcs(test2, test4);
                            this.analysisModel.Elements1D.Add(beam);
                            bool flag5 = this.cBushPropertySetter.Register(beam, beam.Id);
                            // Advancing test2 makes the next segment start at this node, chaining
                            // the column from its base to its far end.
                            test2 = test4;
                        }
                    }
                }
                // Every node made above, base and chain alike, is tied to the model here.
                enumerator2 = testNodes.GetEnumerator();
                try {
                    for (
                    ; enumerator2.MoveNext(); 
                    ) {
                        testNode = enumerator2.Current;
                        // A unit point load at the node is mapped onto model nodes, and the
                        // resulting force shares become the weights of the constraint.
                        forceInNodes = forceMapper.ComputeForces(new FreeLoadMapper.PointLoad(testNode, 1.0), 2, 1E-05);
                        if ((forceInNodes.Count > 0)) {
                            double sumForces;
                            sumForces = forceInNodes.Sum(delegate (global::AnalysisModel.ForceInNode x) {
                                        return x.Force;
                                    });
                            // A NaN sum, or one within 1e-9 of zero, cannot be normalised, so such
                            // a node is left without a constraint.
                            if (((double.IsNaN(sumForces) == false) 
                                        && (CI.Math.Doubles.Near(sumForces, 0, 1E-09) == false))) {
                                // Dividing by the sum makes the weights add up to one; for
                                // example, forces 2 and 6 become 0.25 and 0.75.
                                forceInNodes.ForEach(delegate (global::AnalysisModel.ForceInNode force) {
                                        force.Force = (force.Force / sumForces);
                                    });
                                // The weld constraint links testNode to the weighted nodes, with
                                // testNode passed as both of its first two arguments.
                                list5 = global::AnalysisModelCreator.Node.Mpc(testNode, testNode, forceInNodes, this.analysisModel, null, global::AnalysisModelCreator.MpcType.SofistikWeld);
                            }
                        }
                    }
                }
                finally {
                    ((System.IDisposable)(enumerator2)).Dispose();
                }
            }
            return nodesForMpcs;
        }
        
        /// <summary>
        /// Method creates equally spaced nodes and ties each of them to the model by the forces in node.
        /// </summary>
        private global::System.Collections.Generic.IList<AnalysisModel.Node> BuildStraightNodes(global::AnalysisModel.Node node, global::System.Windows.Vector direction, double elementSize, FreeLoadMapper forceMapper) {
            global::System.Collections.Generic.List<AnalysisModel.Node> nodesForMpcs = new global::System.Collections.Generic.List<global::AnalysisModel.Node>();
            // The row is one element size long and starts, through point2, half an element size
            // back from the node along the perpendicular of direction.
            double length = elementSize;
            double weldStepWidth = this.ComputeStepLength(1.0/3.0, elementSize, length, 1);
            // The step width is not recomputed from the count, so the row spans numberOfSteps *
            // weldStepWidth. With elementSize 6 and a step of 2, the nodes lie at -3, -1, 1 and 3
            // from the node; a step of 4 gives one step, with nodes at -3 and 1.
            int numberOfSteps = ((int)(length / weldStepWidth));
            global::System.Windows.Vector centralLineDirection = CI.Math.Vectors.Perpendicular(direction);
            centralLineDirection.Normalize();
            // Only X and Y of the input node are used; the new nodes sit at z = 0, and the input
            // node itself is not added to the list.
            global::System.Windows.Point point = new global::System.Windows.Point(node.X, node.Y);
            global::System.Windows.Point point2 = global::System.Windows.Point.Subtract(point, global::System.Windows.Vector.Divide(global::System.Windows.Vector.Multiply(centralLineDirection, elementSize), 2.0));
            global::System.Collections.Generic.List<AnalysisModel.Node> testNodes = new global::System.Collections.Generic.List<global::AnalysisModel.Node>();
            int i;
            double num6;
            global::System.Windows.Point local7;
            global::AnalysisModel.Node test;
            global::System.Collections.Generic.List<AnalysisModel.Node>.Enumerator enumerator2;
            global::AnalysisModel.Node testNode;
            global::System.Collections.Generic.IList<AnalysisModel.ForceInNode> forceInNodes;
            global::System.Collections.Generic.IList<AnalysisModel.IMpc> mpc;
            // The nodes returned are the same ones constrained below, so nodesForMpcs and
            // testNodes hold the same nodes.
            for (i = 0; (i <= numberOfSteps); i = (i + 1)) {
                num6 = (i * weldStepWidth);
                local7 = global::System.Windows.Point.Add(point2, global::System.Windows.Vector.Multiply(centralLineDirection, num6));
                test = new global::AnalysisModel.Node(local7.X, local7.Y, 0.0);
                this.nodeCounter = (this.nodeCounter + 1);
                test.Id = this.nodeCounter;
                this.analysisModel.Nodes.Add(test);
                testNodes.Add(test);
                nodesForMpcs.Add(test);
            }
            enumerator2 = testNodes.GetEnumerator();
            try {
                for (
                ; enumerator2.MoveNext(); 
                ) {
                    testNode = enumerator2.Current;
                    // The same unit-load weighting as in BuildSegmentWithElements applies: nodes
                    // whose force list is empty, or whose sum is NaN or within 1e-9 of zero, get
                    // no constraint.
                    forceInNodes = forceMapper.ComputeForces(new FreeLoadMapper.PointLoad(testNode, 1.0), 2, 1E-05);
                    if ((forceInNodes.Count > 0)) {
                        double sumForces;
                        sumForces = forceInNodes.Sum(delegate (global::AnalysisModel.ForceInNode x) {
                                    return x.Force;
                                });
                        if ((double.IsNaN(sumForces) == false)) {
                            if ((CI.Math.Doubles.Near(sumForces, 0, 1E-09) == false)) {
                                forceInNodes.ForEach(delegate (global::AnalysisModel.ForceInNode force) {
                                        force.Force = (force.Force / sumForces);
                                    });
                                mpc = global::AnalysisModelCreator.Node.Mpc(testNode, testNode, forceInNodes, this.analysisModel, null, global::AnalysisModelCreator.MpcType.SofistikWeld);
                            }
                        }
                    }
                }
            }
            finally {
                ((System.IDisposable)(enumerator2)).Dispose();
            }
            // The returned nodes are already in the model and carry a weld constraint wherever the
            // force sum allowed one.
            return nodesForMpcs;
        }
    }
}
