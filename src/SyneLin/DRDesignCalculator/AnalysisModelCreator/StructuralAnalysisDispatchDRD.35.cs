/*
 * Builds one set of multi-point constraints for each overlap node, which spreads a unit load from
 * that node onto the overlap surfaces through the supplied load mapper. For each node a direction
 * across the overlap is found, and the overlap regions are probed in 2D along it to settle a
 * half-length of at most half the overlap thickness. That short line, or the bare node if the
 * length is zero, becomes the load handed to the mapper. The returned coefficients are scaled to
 * sum to one and turned into constraints that use the partial class's analysis model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using CI.Geometry3D;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry;
using System.Windows;
using CI;
using SyneLin.OpenModel.CrossSection;
using CI.ResultsStorage;
using SyneLin.OpenModel.Result;
using SyneLin.DRDesign.Connection.Overlap;
using AnalysisModelCreator;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
    {
        private IList<IMpc> BuildMpcs(FreeLoadMapper a_solver, IList<Tuple<Node, Vector3D>> a_overlapLines, IList<IRegion2D> a_overlapSurfaces, double a_overlapThickness)
        {
            // Half of this thickness is the starting reach of the load line on each side of a
            // node.
            double offset = a_overlapThickness;
            // The interior point lets later steps test whether a probe point lies inside the
            // overlap regions.
            PointInsideRegion2D ptInside = ConnectionHelper.GetInteriorPoint(a_overlapSurfaces);
            CheckPlateEcentricity(ptInside, true);

            var mpcs = new List<IMpc>();

            var overlapLines = a_overlapLines.ToList();
            for (int indexOverlaLine = 0; indexOverlaLine < overlapLines.Count; indexOverlaLine++)
            {
                var tOverlapLine = overlapLines[indexOverlaLine];
                Tuple<Node, Vector3D> nextOverlapLine = null;
                // Only nodes strictly between the first and the last have a successor read, so a
                // list of one or two nodes never reads past its end.
                if (indexOverlaLine != 0 && indexOverlaLine != overlapLines.Count - 1)
                {
                    nextOverlapLine = overlapLines[indexOverlaLine + 1];
                }

                List<FreeLoadMapper.EdgeLoad> mpcLines = new List<FreeLoadMapper.EdgeLoad>();
                List<FreeLoadMapper.PointLoad> forces = new List<FreeLoadMapper.PointLoad>();

                Vector3D linePt;

                // For a thickness of 10, each side of the node starts with a reach of 5.
                double tunLineLength = offset / 2.0;

                //if it is first or last line then 
                if (indexOverlaLine == 0 || indexOverlaLine == overlapLines.Count - 1)
                {
                    // End nodes have no neighbour to cross with, so the line runs perpendicular to
                    // their own vector.
                    Vector3D lineDirMax = (Vector3D)tOverlapLine.Item2;
                    linePt = lineDirMax.GetOrthogonalVector();
                }
                else
                {
                    // An inner node takes its line perpendicular to the cross product of its own
                    // vector and the next node's vector.
                    Vector3D dirWeldLine = Vector3D.CrossProduct(
                        tOverlapLine.Item2,
                        nextOverlapLine.Item2
                        );
                    linePt = dirWeldLine.GetOrthogonalVector();
                }

                Point pt2dOnLine = new Point();
                
                pt2dOnLine.X = tOverlapLine.Item1.X;
                pt2dOnLine.Y = tOverlapLine.Item1.Y;

                // Only X and Y are used, so the probing below works in the XY projection of the
                // node and its direction.
                Vector v1 = new Vector(linePt.X, linePt.Y);
                Vector v2 = v1 * -tunLineLength;
                IntersectionLocator2D iLocator = new IntersectionLocator2D();
                // The first pass probes from the node toward the negative side of the line.
                var intPoints = iLocator.FindIntersections(a_overlapSurfaces, ref pt2dOnLine, ref v2).ConvertAll(x => x.Point);

                if (intPoints != null)
                {
                    var intPointsInOrderVector = intPoints
                        .Select(x => new { Point = x, Len = (pt2dOnLine - x).Length })
                        .ToList();
                    var intPointsInOrder = intPointsInOrderVector.OrderBy(x => x.Len).ToList();
                    for (int i = 0; i < intPointsInOrder.Count; ++i)
                    {
                        // An intersection at the current reach counts, within 1e-5, as the end of
                        // the line. The reach is set to its measured distance when it is the
                        // farthest hit or when the midpoint to the next hit lies outside the
                        // regions.
                        if (Formulas.IsEqual(intPointsInOrder[i].Len, tunLineLength, 1e-5))
                        {
                            if (i == intPointsInOrder.Count - 1)
                            {
                                tunLineLength = intPointsInOrder[i].Len;
                                break;
                            }

                            Point midWay = intPointsInOrder[i].Point + (intPointsInOrder[i + 1].Point - intPointsInOrder[i].Point) / 2.0;
                            if (!ptInside.Inside(ref midWay, 1e-5))
                            {
                                tunLineLength = intPointsInOrder[i].Len;
                                break;
                            }
                        }
                    }
                }

                // The second pass probes the positive side, starting from the reach that the first
                // pass may have set.
                v2 = v1 * tunLineLength;
                intPoints = iLocator.FindIntersections(a_overlapSurfaces, ref pt2dOnLine, ref v2).ConvertAll(x => x.Point);
                if (intPoints != null)
                {
                    var intPointsInOrderVector = intPoints
                        .Select(x => new { Point = x, Len = (pt2dOnLine - x).Length })
                        .ToList();
                    var intPointsInOrder = intPointsInOrderVector.OrderBy(x => x.Len).ToList();
                    for (int i = 0; i < intPointsInOrder.Count; ++i)
                    {
                        if (Formulas.IsEqual(intPointsInOrder[i].Len, tunLineLength, 1e-5))
                        {
                            if (i == intPointsInOrder.Count - 1)
                            {
                                tunLineLength = intPointsInOrder[i].Len;
                                break;
                            }

                            Point midWay = intPointsInOrder[i].Point + (intPointsInOrder[i + 1].Point - intPointsInOrder[i].Point) / 2.0;
                            if (!ptInside.Inside(ref midWay, 1e-5))
                            {
                                tunLineLength = intPointsInOrder[i].Len;
                                break;
                            }
                        }
                    }
                }
                // A zero reach leaves no line, so the node carries a unit point load instead.
                if (Formulas.IsZero(tunLineLength, 1e-6))
                {
                    forces.Add(new FreeLoadMapper.PointLoad(tOverlapLine.Item1, 1));
                }
                else
                {
                    var pt3d = tOverlapLine.Item1;
                    IPoint3D pt3d_1 = GeomOperation.Add(pt3d, -linePt * tunLineLength);
                    IPoint3D pt3d_2 = GeomOperation.Add(pt3d, linePt * tunLineLength);
                    // Each half is 1/(2L) long in intensity, so with L = 5 each half carries 0.1 ×
                    // 5 = 0.5, and the total is 1 when linePt has unit length.
                    double area = 1.0 / (2 * tunLineLength);
                    mpcLines.Add(new FreeLoadMapper.EdgeLoad(pt3d_1, pt3d, area, area));
                    mpcLines.Add(new FreeLoadMapper.EdgeLoad(pt3d, pt3d_2, area, area));
                }
                // The load mapper turns the point load or the two edge loads into coefficients.
                var ret = a_solver.ComputeForces(forces, mpcLines, null, 2, 1e-5);
                if (ret.Count() > 0)
                {
                    // A NaN or near-zero sum would make the scaling meaningless, so such a node
                    // adds no constraints.
                    double sum = ret.Sum(x => x.Coefficient);
                    if (!double.IsNaN(sum) && !Formulas.IsZero(sum, 1e-9))
                    {
                        // Coefficients of 0.3, 0.5 and 0.4 sum to 1.2 and scale to 0.25, about
                        // 0.417 and about 0.333.
                        ret.ForEach(x => x.Coefficient /= sum);
                        // The node is passed as both reference points, and the constraints are
                        // built as the MpcCos type.
                        mpcs.AddRange(Mpc.GetInstanceListFromForces(tOverlapLine.Item1, tOverlapLine.Item1, ret, analysisModel, null, MpcType.MpcCos));
                        bool wasAdded = a_overlapLines.Contains(tOverlapLine);
                    }
                }
            }

            // Nodes whose coefficients were empty, NaN or summed to zero add nothing, so the list
            // can be shorter than the node list.
            return mpcs;
        }
    }
}
