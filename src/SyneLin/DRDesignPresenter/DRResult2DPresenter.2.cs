/*
 * Draws the deformed shape of a 2D model for one result increment into a scene and builds a
 * matching colour legend. DrawDeformedDeformation collects node displacements of the chosen member
 * parts and finds the smallest and largest displacement length. It scales the caller's coefficient
 * to the model's size and moves each point by its scaled displacement. It then computes
 * per-element colour values from node displacement lengths. The displaced points, elements, values
 * and the final range go to GetRange, and the same range feeds ValueEdge.ToScene2D for the legend.
 */
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.GiCL2D;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Returns early when scene, model, parts or result is null. coeff is multiplied into an
        /// automatic scale, and matrix transforms each displaced point unless it is the identity.
        /// </summary>
        public static void DrawDeformedDeformation(
            Scene2D scene, IDRModel2D model, IDRDResultNonLinear result,
            IList<MemberPart2D> parts, double coeff, Matrix matrix,
            int increment, bool onlyCheckedParts,
            out Scene2D sceneLegend)
        {
            // Assigned before the null checks so that every early return leaves the legend null.
            sceneLegend = null;
            if (scene == null) return;
            if (model == null || parts == null) return;
            if (result == null) return;

            //Deformation(u, ux, uy)
            IList<MemberPart2D> checkedParts = parts;
            // With onlyCheckedParts, parts whose IsChecked is false contribute no nodes, points or
            // elements anywhere below.
            if (onlyCheckedParts)
                checkedParts = parts.Where(p => p.IsChecked).ToList();


            // Merges the nodes of all selected parts into one map. The lookups further down query
            // it with Is3D true for 3D points and false for 2D vertices.
            IDictionary<NodeKey, ResultNode> checkedNodes = new Dictionary<NodeKey, ResultNode>(new KeyComparer());

            foreach (MemberPart2D mp in checkedParts)
            {
                IEnumerable<ResultNode> ndsCurr = result.GetNodes(mp, increment);
                IEnumerable<ResultNode> ndsLeft = result.GetNodesRight(mp, increment);

                if (ndsCurr != null)
                {
                    foreach (ResultNode nd in ndsCurr)
                    {
                        NodeKey ptKey = new NodeKey(nd.Id, nd.Is3D);
                        // Nodes shared by several parts, or returned by both calls, keep the first
                        // ResultNode added. GetNodes results therefore win over GetNodesRight
                        // results for the same part.
                        if (!checkedNodes.ContainsKey(ptKey))
                        {
                            checkedNodes.Add(ptKey, nd);
                        }
                    }
                }
                if (ndsLeft != null)
                {
                    foreach (ResultNode nd in ndsLeft)
                    {
                        NodeKey ptKey = new NodeKey(nd.Id, nd.Is3D);
                        if (!checkedNodes.ContainsKey(ptKey))
                        {
                            checkedNodes.Add(ptKey, nd);
                        }
                    }
                }
            }

            // Starting at the infinities lets the first length replace both bounds.
            double valMin = double.PositiveInfinity;
            double valMax = double.NegativeInfinity;

            foreach (ResultNode nd in checkedNodes.Values)
            {
                // Components 0 and 1 are taken as the x and y displacement. For example, (3, 4)
                // gives a length of 5.
                Vector v = new Vector(nd[0], nd[1]);

                valMin = Math.Min(v.Length, valMin);
                valMax = Math.Max(v.Length, valMax);
            }

            // For an earlier increment, the lengths from the last increment also widen the range.
            // This makes the scale factor and the legend account for the final displacements too.
            if (increment < result.Count - 1)
            {
                foreach (MemberPart2D mp in checkedParts)
                {
                    IEnumerable<ResultNode> ndsCurr = result.GetNodes(mp, result.Count - 1);
                    IEnumerable<ResultNode> ndsLeft = result.GetNodesRight(mp, result.Count - 1);

                    if (ndsCurr != null)
                    {
                        foreach (ResultNode nd in ndsCurr)
                        {
                            Vector v = new Vector(nd[0], nd[1]);

                            valMin = Math.Min(v.Length, valMin);
                            valMax = Math.Max(v.Length, valMax);
                        }
                    }

                    if (ndsLeft != null)
                    {
                        foreach (ResultNode nd in ndsLeft)
                        {
                            Vector v = new Vector(nd[0], nd[1]);

                            valMin = Math.Min(v.Length, valMin);
                            valMax = Math.Max(v.Length, valMax);
                        }
                    }
                }
            }


            // The bounding rectangle of all result points sizes the automatic scale. The shared
            // first flag means a model without 3D points starts the rectangle from its first 2D
            // vertex.
            Rect2D area = new Rect2D();
            bool first = true;
            foreach (CI.Geometry3D.IPoint3D p in result.Points3D)
            {
                if (first)
                {
                    area = new Rect2D(new System.Windows.Point(p.X, p.Y), new System.Windows.Point(p.X, p.Y));
                    first = false;
                }
                else
                {
                    area.Union(new System.Windows.Point(p.X, p.Y));
                }
            }

            foreach (AnalysisModel.IVertex p in result.Points)
            {
                if (first)
                {
                    area = new Rect2D(new System.Windows.Point(p.X, p.Y), new System.Windows.Point(p.X, p.Y));
                    first = false;
                }
                else
                {
                    area.Union(new System.Windows.Point(p.X, p.Y));
                }
            }

            // One twentieth of the larger extent. For example, a 200 by 100 area gives 10.
            double xzy = Math.Max(area.Width, area.Height);
            xzy /= 20;

            double valDev = Math.Max(Math.Abs(valMin), Math.Abs(valMax));

            ////Потому что координаты зданий большие
            if (!valDev.IsAlmostEqual(1e-9))
            {
                // Maps the largest displacement length onto xzy. For example, with xzy 10 and
                // valDev 0.05, coeff becomes 200 times its passed value, so a 0.05 shift is drawn
                // as 10.
                coeff = xzy / valDev * coeff;
            }

            // Checked once so the per-point transform is skipped for the identity matrix.
            bool modifyMatrix = !matrix.IsIdentity;

            Dictionary<int, IPoint3D> points = new Dictionary<int, IPoint3D>();

            foreach (CI.Geometry3D.IPoint3D p in result.Points3D)
            {
                ResultNode val;
                // Only points with a merged node are moved and stored. Points of parts that were
                // filtered out are left out of the drawing.
                if (checkedNodes.TryGetValue(new NodeKey((p as IModelItem).Id, true), out val))
                {
                    if (val != null)
                    {
                        Point pt = new Point(p.X + (val)[0] * coeff, p.Y + (val)[1] * coeff);
                        if (modifyMatrix)
                        {
                            pt = pt * matrix;
                        }
                        // The result is flattened to Z = 0 and keyed by the node id.
                        // Dictionary.Add throws if an id repeats.
                        points.Add(val.Id, new CI.Geometry3D.Point3D(pt.X, pt.Y, 0));
                    }
                }
            }

            // Separate map for the 2D vertices, filled the same way and handed to GetRange next to
            // the 3D points.
            Dictionary<int, IPoint3D> points2 = new Dictionary<int, IPoint3D>();
            foreach (AnalysisModel.IVertex p in result.Points)
            {
                ResultNode val;
                if (checkedNodes.TryGetValue(new NodeKey(p.Id, false), out val))
                {
                    if (val != null)
                    {
                        Point pt = new Point(p.X + val[0] * coeff, p.Y + val[1] * coeff);
                        if (modifyMatrix)
                        {
                            pt = pt * matrix;
                        }
                        points2.Add(val.Id, new CI.Geometry3D.Point3D(pt.X, pt.Y, 0));
                    }
                }
            }

            Dictionary<int, ElementValuesBase> vals = new Dictionary<int, ElementValuesBase>();
            List<IAnalysisElemBase> elems2 = new List<IAnalysisElemBase>();

            foreach (MemberPart2D mp in checkedParts)
            {
                // ToDictionary throws on a repeated node id. The null-conditional leaves the map
                // null when the part has no nodes for this increment.
                Dictionary<int, ResultNode> nodesCurrDict = result.GetNodes(mp, increment)?.ToDictionary(p => p.Id, p => p);
                Dictionary<int, ResultNode> nodesLeftDict = result.GetNodesRight(mp, increment)?.ToDictionary(p => p.Id, p => p);


                if (nodesCurrDict != null)
                {

                    // The element topology comes from the last increment, while the node values
                    // come from the requested increment.
                    if (result.TryGetFemElements(result.Count - 1, mp.Id, out IList<IFemElement2D> elements))
                    {
                        elems2.AddRange(elements);

                        foreach (IFemElement2D element in elements)
                        {
                            ElementValues evals = new ElementValues();

                            Vector vAdd = new Vector();
                            // The dictionary indexer throws if a node of the element is absent.
                            // Every element node must therefore be among this part's nodes for the
                            // increment.
                            ResultNode nd = nodesCurrDict[element.Node1.Id];
                            vAdd += new Vector(nd[0], nd[1]);
                            // The colour value is the length of the displacement, and it also
                            // widens valMin and valMax.
                            evals[0] = vAdd.Length;

                            valMin = Math.Min(valMin, evals[0]);
                            valMax = Math.Max(valMax, evals[0]);

                            nd = nodesCurrDict[element.Node2.Id];
                            vAdd = new Vector(nd[0], nd[1]);
                            evals[1] = vAdd.Length;

                            valMin = Math.Min(valMin, evals[1]);
                            valMax = Math.Max(valMax, evals[1]);

                            nd = nodesCurrDict[element.Node3.Id];
                            vAdd = new Vector(nd[0], nd[1]);
                            evals[2] = vAdd.Length;

                            valMin = Math.Min(valMin, evals[2]);
                            valMax = Math.Max(valMax, evals[2]);

                            // Quadrilaterals get a fourth value. Triangles fill only indices 0 to
                            // 2.
                            if (element.HasNode4)
                            {
                                nd = nodesCurrDict[element.Node4.Id];
                                vAdd = new Vector(nd[0], nd[1]);
                                evals[3] = vAdd.Length;

                                valMin = Math.Min(valMin, evals[3]);
                                valMax = Math.Max(valMax, evals[3]);
                            }

                            vals.Add(element.Id, evals);
                        }
                    }

                    // Polygon elements take their values from the GetNodesRight map, so they are
                    // skipped when that map is null.
                    if (result.TryGetFemElements(result.Count - 1, mp.Id, out IList<IFemElement2DPoly> elements2) && nodesLeftDict != null)
                    {
                        elems2.AddRange(elements2);

                        foreach (IFemElement2DPoly element in elements2)
                        {
                            // Sized to the node count, so value i belongs to node i of the
                            // polygon.
                            ElementPolyValues evals = new ElementPolyValues(element.Nodes.Count);

                            for (int i = 0; i < element.Nodes.Count; i++)
                            {
                                ResultNode nd = nodesLeftDict[element.Nodes[i].Id];
                                Vector vAdd = new Vector(nd[0], nd[1]);
                                evals[i] = vAdd.Length;

                                valMin = Math.Min(valMin, evals[i]);
                                valMax = Math.Max(valMax, evals[i]);
                            }

                            vals.Add(element.Id, evals);
                        }
                    }
                }
            }

            // не трогать порядок 
            GetRange(scene, points, points2, elems2, vals,
                            valMin, valMax,
                            1.0);

            //и легенда
            DeflectConverter converter = new DeflectConverter();

            // Uses the same valMin and valMax that were passed to GetRange, so the legend matches
            // the colours drawn.
            sceneLegend = ValueEdge.ToScene2D(valMin, valMax, converter,
                "Values", string.Concat("LEGEND_LABEL", converter.Convert(1.0, typeof(string), "LEGEND_FORMAT", null)),
                ValueTolerance, 18);
        }
    }
}
