/*
 * Collects the mesh nodes that lie on a surface's triangles, writes node coordinates to a text
 * file, registers load cases in the analysis model and shifts angles by π. FilterNodesOnSurface
 * first tests nodes against the mesh triangles as given, then retries against triangles
 * transformed in each triangle's local plane with a growing factor when fewer than three nodes are
 * found. CreateLoadCases adds every case name before building the solver load cases, and reads the
 * analysisModel and nonConformities fields.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.IO;
using CI2 = CI.Geometry2D;
using AM = AnalysisModel;
using System.Linq;
using SyneLin.DRDesign.Entities._3D.Restraints;
using SyneLin.DRDesign.Entities._3D.Load;
using SyneLin.DRDesign.Entities;
using CI.Geometry3D;
using CI.ServicesCommon.Utilities;
using AnalysisModel;
using Element = SyneLin.DRDesign.Entities._3D.Element;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        private IDictionary<int, Node> FilterNodesOnSurface(IDictionary<int, Node> nodes, ISurfaceMesh mesh, int deviationNodeId = -1)
        {
            // Null is returned only when both the node map and the mesh points are empty; any
            // other mix goes on and may return an empty dictionary.
            if (nodes.Count == 0 && mesh.Points.Count() == 0)
                return null;
            IDictionary<int, Node> allNodes = new Dictionary<int, Node>();

            // With a deviationNodeId, a node is kept only if its cellsByNode entry holds that id;
            // otherwise every node is copied.
            if (deviationNodeId > -1)
            {
                foreach (KeyValuePair<int, Node> node in nodes)
                {
                    if (cellsByNode.TryGetValue(node.Key, out var duplicatedIds))
                        foreach (var id in duplicatedIds)
                        {
                            if (id == deviationNodeId)
                                allNodes.Add(node);
                        }
                }
            }
            else
            {
                allNodes = allNodes.Concat(nodes).ToDictionary(item => item.Key, item => item.Value);
            }

            // A HashSet is used because a node on an edge shared by two triangles passes the test
            // once for each triangle.
            HashSet<Node> setOfNodes = new HashSet<Node>();
            foreach (IIndexTriangle triangle in mesh.IndexTriangles)
            {
                IList<IPoint3D> meshTriangle = new List<IPoint3D>();

                meshTriangle.Add(mesh.Points[triangle.T1]);
                meshTriangle.Add(mesh.Points[triangle.T2]);
                meshTriangle.Add(mesh.Points[triangle.T3]);
                foreach (var node in allNodes)
                {
                    IPoint3D p = new Point3D(node.Value.X, node.Value.Y, node.Value.Z);
                    if (meshTriangle.IsOnTriangle(p))
                        setOfNodes.Add(node.Value);
                }
            }

            // if no node on the plane in the case that point is on the edge of the plane we can add point near to the plane and create IIndexTriangle

            if (setOfNodes.Count < 3) // need to be at least 3 node on the plane for mesh the plane
            {
                // The result of the first search is dropped and the search starts again with
                // transformed triangles.
                setOfNodes.Clear();

                double tolerance = 1.5;
                // Each pass raises the factor by 0.5, so the five allowed passes use 1.5, 2.0,
                // 2.5, 3.0 and 3.5.
                int iterations = 0;


                do
                {
                    foreach (IIndexTriangle triangle in mesh.IndexTriangles)
                    {
                        IList<IPoint3D> meshTriangle = new List<IPoint3D>();
                        IPoint3D vertex1 = mesh.Points[triangle.T1];
                        IPoint3D vertex2 = mesh.Points[triangle.T2];
                        IPoint3D vertex3 = mesh.Points[triangle.T3];

                        var edge1 = vertex2 - vertex1;
                        var normal = edge1.Normalize();

                        var edge2 = vertex3 - vertex2;
                        var orthogonalVector = edge2.Normalize();

                        // Calculate the plane cs
                        Matrix44 csPlanes = new Matrix44(new Point3D((vertex1.X + vertex2.X + vertex3.X) / 3, (vertex1.Y + vertex2.Y + vertex3.Y) / 3, (vertex1.Z + vertex2.Z + vertex3.Z) / 3), normal, orthogonalVector);
                        bool b = csPlanes.CreateRCS(true);

                        IPoint3D n = csPlanes.TransfromGlobalPointToLocal(vertex1); ;
                        IPoint3D n1 = csPlanes.TransfromGlobalPointToLocal(vertex2);
                        IPoint3D n2 = csPlanes.TransfromGlobalPointToLocal(vertex3);

                        // Each vertex goes through MultiplyXY in local coordinates and is then
                        // mapped back to global space, so the triangle stays in its own plane.
                        IPoint3D n3 = n.MultiplyXY(tolerance);
                        IPoint3D n4 = n1.MultiplyXY(tolerance);
                        IPoint3D n5 = n2.MultiplyXY(tolerance);


                        meshTriangle.Add(csPlanes.TransformLocalPointToGlobal(n3));
                        meshTriangle.Add(csPlanes.TransformLocalPointToGlobal(n4));
                        meshTriangle.Add(csPlanes.TransformLocalPointToGlobal(n5));

                        // The widened search checks only the nodes kept by the deviationNodeId
                        // filter.
                        foreach (KeyValuePair<int, Node> node in allNodes)
                        {
                            IPoint3D p = new Point3D(node.Value.X, node.Value.Y, node.Value.Z);
                            // The set is not cleared between passes, so nodes found with a smaller
                            // factor stay in the result.
                            if (meshTriangle.IsOnTriangle(p, 0.0001))
                                setOfNodes.Add(node.Value);
                        }
                    }
                    tolerance += 0.5;
                    iterations++;
                } while (setOfNodes.Count() <= 3 && iterations < 5);
            }

            // The keys are Node.Id, so two different Node objects with the same Id cannot both be
            // stored.
            var dictionarySetOfNodes = setOfNodes.ToDictionary(item => item.Id, item => item);

            return dictionarySetOfNodes;
        }

        private void WriteNodesToFile(string fileName, List<AM.Node> newNodes)
        {
            using (StreamWriter writer = File.CreateText(fileName))
            {
                foreach (AM.Node newNode in newNodes)
                {
                    // InvariantCulture keeps '.' as the decimal separator whatever the machine
                    // locale, so each line reads "X<tab>Y<tab>Z".
                    string data = newNode.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + newNode.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + newNode.Z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    writer.WriteLine(data);
                }
            }
        }

        private void CreateLoadCases(IList<IDRCalcCase3D> drCases)
        {
            // Each case id is registered once, under the name of the first case that carries it.
            List<int> repeatedLoadCases = drCases.Select(x => x.Id).ToList();

            foreach (int caseId in repeatedLoadCases)
            {
                if (!analysisModel.LoadCases.ContainsKey(caseId))
                {
                    analysisModel.LoadCases.Add(caseId, drCases.FirstOrDefault(x => x.Id == caseId).Name);
                }
            }

            // Each case, duplicate ids included, gets its own solver load case that lists only its
            // own id, and its load actions go through ApplyLineLoadImpulses.
            foreach (var drCase in drCases) // actions
            {
                (drCase as ModelBase)?.Initialize(nonConformities);

                AM.SolverLoadCase solverlc = new AM.SolverLoadCase();
                solverlc.LoadCaseNumbers.Add(drCase.Id);
                analysisModel.SolverLoadCases.Add(solverlc);

                ApplyLineLoadImpulses(solverlc, drCase.LoadActions);
            }
        }

        private double NormalizeAngleToHalfTurn(double phi)
        {
            if (phi.AreEqual(Math.PI, 1e-10))
                return phi;

            if (phi.AreEqual(Math.PI, 1e-10))
                return 0;

            // For example, 3π/2 gives π/2 and π/2 gives −π/2.
            return phi - Math.PI;
        }
    }
}
