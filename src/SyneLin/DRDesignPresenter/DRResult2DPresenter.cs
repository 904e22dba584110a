/*
 * Draws the finite-element mesh of a 2D model in its deformed shape for one load increment of a
 * nonlinear result. Displacements for the given parts are gathered into one dictionary. Their
 * range, set against the geometry's bounding extent, gives a scale factor. Each geometry point and
 * vertex is then shifted by its scaled displacement and passed through the matrix if one is given.
 * The shell and polygon elements of every part are collected into a single path and drawn with one
 * pen in one scene call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.DRDesignCalculator.Result;
using CI.SceneDrw2D;
using CI.Geometry3D;
using CI.DataModel;
using AnalysisModel;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// coeff is a user magnification that gets multiplied into an automatic scale. increment
        /// selects which result step is read, and the final step (result.Count - 1) also feeds the
        /// scale range.
        /// </summary>
        public static void DrawDeformedMesh(Scene2D scene, IDRModel2D model, IDRDResultNonLinear result, IList<MemberPart2D> parts, double coeff, Matrix matrix, int increment)
        {
            if (scene == null)
                return;
            if (model == null || parts == null)
                return;
            if (result == null)
                return;

            // KeyComparer decides when two keys are equal. When parts share a node, the first
            // result seen is kept and later duplicates are skipped.
            IDictionary<NodeKey, ResultNode> nodeResultDict = new Dictionary<NodeKey, ResultNode>(new KeyComparer());

            foreach (MemberPart2D part in parts)
            {
                IEnumerable<ResultNode> results = result.GetNodeResult(part, increment);
                if (results != null)
                {
                    foreach (ResultNode nodeResult in results)
                    {
                        NodeKey item = new NodeKey(nodeResult.Node, nodeResult.LoadCase);

                        if (!nodeResultDict.ContainsKey(item))
                            nodeResultDict.Add(item, nodeResult);
                    }
                }
                results = result.GetVertexResult(part, increment);
                if (results != null)
                {
                    foreach (ResultNode nodeResult in results)
                    {
                        NodeKey item = new NodeKey(nodeResult.Node, nodeResult.LoadCase);

                        if (!nodeResultDict.ContainsKey(item))
                            nodeResultDict.Add(item, nodeResult);
                    }
                }
            }

            // n and x track the smallest and largest of the first two displacement components,
            // across both axes together. If there are no results at all, both stay infinite,
            // maxDef becomes infinity and coeff drops to zero.
            double n = double.PositiveInfinity;
            double x = double.NegativeInfinity;

            foreach (ResultNode nr in nodeResultDict.Values)
            {
                n = Math.Min(nr[0], n);
                n = Math.Min(nr[1], n);
                x = Math.Max(nr[0], x);
                x = Math.Max(nr[1], x);
            }

            // For any earlier increment, the range also takes in the final increment's values. The
            // scale is then at least as wide as the final step's, so an intermediate step is not
            // enlarged to the same drawn size as the final one.
            if (increment < result.Count - 1)
            {
                foreach (MemberPart2D part in parts)
                {
                    IEnumerable<ResultNode> results = result.GetNodeResult(part, result.Count - 1);
                    if (results != null)
                    {
                        foreach (ResultNode nodeResult in results)
                        {
                            n = Math.Min(nodeResult[0], n);
                            n = Math.Min(nodeResult[1], n);
                            x = Math.Max(nodeResult[0], x);
                            x = Math.Max(nodeResult[1], x);
                        }
                    }
                    results = result.GetVertexResult(part, result.Count - 1);
                    if (results != null)
                    {
                        foreach (ResultNode nodeResult in results)
                        {
                            n = Math.Min(nodeResult[0], n);
                            n = Math.Min(nodeResult[1], n);
                            x = Math.Max(nodeResult[0], x);
                            x = Math.Max(nodeResult[1], x);
                        }
                    }
                }
            }

            CI.GiCL2D.Rect2D rect = new CI.GiCL2D.Rect2D();


            foreach (IPoint3D point in result.Geometry.Points)
            {
                rect.ExtendTo(new Point(point.X, point.Y));
            }

            foreach (IVertex vertex in result.Geometry.Vertices)
            {
                rect.ExtendTo(new Point(vertex.X, vertex.Y));
            }

            // The largest displacement component is drawn as one twentieth of the larger bounding
            // dimension, times coeff. For example, a 10 by 4 extent gives width 0.5, and with
            // maxDef 0.002 the factor becomes 0.5 / 0.002 = 250 times coeff. When maxDef is at or
            // below 1e-9, coeff is left as passed rather than divided by nearly zero.
            double width = Math.Max(rect.Width, rect.Height);
            width /= 20;
            double maxDef = Math.Max(Math.Abs(n), Math.Abs(x));
            if (maxDef > 1e-9)
                coeff = width / maxDef * coeff;

            // Comparing against Identity lets the untransformed case skip the per-point Transform
            // call.
            bool hasMatrix = matrix != Matrix.Identity;

            IDictionary<NodeKey, Point> points = new Dictionary<NodeKey, Point>(new KeyComparer());

            foreach (IPoint3D point in result.Geometry.Points)
            {
                ResultNode result_node = null;
                // Geometry points are looked up with true and vertices below with false, so a
                // point and a vertex with the same id get separate entries.
                if (nodeResultDict.TryGetValue(new NodeKey((point as IModelItem).Id, true), out result_node))
                {
                    if (result_node != null)
                    {
                        Point pnt = new Point(point.X + result_node[0] * coeff, point.Y + result_node[1] * coeff);

                        if (hasMatrix)
                            pnt = matrix.Transform(pnt);
                        // The displaced point is stored under the result's own node and flag, and
                        // the element loops below read it back by those values.
                        points[new NodeKey(result_node.Node, result_node.LoadCase)] = pnt;
                    }
                }
            }

            foreach (IVertex vertex in result.Geometry.Vertices)
            {
                ResultNode result_node = null;
                if (nodeResultDict.TryGetValue(new NodeKey(vertex.Id, false), out result_node))
                {
                    if (result_node != null)
                    {
                        Point pnt = new Point(vertex.X + result_node[0] * coeff, vertex.Y + result_node[1] * coeff);

                        if (hasMatrix)
                            pnt = matrix.Transform(pnt);

                        points[new NodeKey(result_node.Node, result_node.LoadCase)] = pnt;
                    }
                }
            }

            Scene2D.Pen pen = Scene2D.Pen.CreatePen(Colors.DarkCyan, -0.0001);
            CI.GiCL2D.Path2D path = new CI.GiCL2D.Path2D();

            foreach (MemberPart2D part in parts)
            {
                IList<IFemElement2D> elements;

                // The part is cast to IDRDPart for the lookup, and parts with no shell elements
                // are skipped. Each shell element reads three or four point indices with the true
                // flag. The dictionary indexer throws if a referenced point received no result.
                if (result.Geometry.MembersToShellElements2D.TryGetValue(part as IDRDPart, out elements))
                {
                    foreach (IFemElement2D element in elements)
                    {
                        List<Point> polyLine = new List<Point>();

                        polyLine.Add(points[new NodeKey(element.PointIndex[0], true)]);
                        polyLine.Add(points[new NodeKey(element.PointIndex[1], true)]);
                        polyLine.Add(points[new NodeKey(element.PointIndex[2], true)]);
                        if (element.IsFourNodeElement)
                        {
                            polyLine.Add(points[new NodeKey(element.PointIndex[3], true)]);
                        }

                        CI.GiCL2D.Path2D.Polyline polyline = Scene2D.GraphicLibrary.Path2D.CreatePolyline(polyLine, true);
                        path.Add(polyline);
                    }
                }

                IList<IFemElement2DPoly> polyElements;

                if (result.Geometry.MembersToPolyElements2D.TryGetValue(part as IDRDPart, out polyElements))
                {
                    foreach (IFemElement2DPoly element in polyElements)
                    {
                        List<Point> polyLine = new List<Point>();

                        // Polygon elements can have any number of corners, and their indices refer
                        // to vertices, so they are read with the false flag.
                        foreach (int index in element.PointIndex)
                        {
                            polyLine.Add(points[new NodeKey(index, false)]);
                        }

                        CI.GiCL2D.Path2D.Polyline polyline = Scene2D.GraphicLibrary.Path2D.CreatePolyline(polyLine, true);
                        path.Add(polyline);
                    }
                }
            }

            // Every part's outlines share the single path, so the whole mesh goes to the scene in
            // one draw call.
            scene.Draw(path, pen, null);
        }
    }
}
