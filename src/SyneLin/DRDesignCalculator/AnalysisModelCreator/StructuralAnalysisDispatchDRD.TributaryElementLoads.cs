/*
 * Rebuilds the analysis model's 2D elements from a per-region list of source elements and weights,
 * and returns the same regions mapped to the new elements with their weights kept. Each new
 * element gets a fresh id and nodes remapped through MapElementToNode, using one node-id map
 * shared across the whole pass, and is registered with the model, cBushPropertySetter and the
 * caller's lookup tables. Its corner points then give a centroid, a signed area and directed
 * edges, which are written into concreteMatchData and dict_edgeCenter_edge. AnalyzeLoadCase
 * separately builds a tendon model for one calculation case.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using Singletons;


namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        #region private methods



        /// <summary>
        /// Returns a new dictionary with the same region keys, while filling dictIdMemberFe2D,
        /// dict_edgeCenter_edge and several concreteMatchData tables in place; the Add calls on
        /// dictIdMemberFe2D and ElementWeights throw if a key is already present.
        /// </summary>
        private IDictionary<IRegion2D, IList<Tuple<IFemElement2D,double>>>
            ComputeTributaryElementLoads(
            IDictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>> dictIntersectionRegion2DFemElement2D,
            int numThicknessControlPoints,
            ReinforcementAnalysisState concreteMatchData,
            IDictionary<int, IFemElement2D> dictIdMemberFe2D,
            IDictionary<int, Point> dict_id_node,
            IDictionary<Point, int> dict_node_id,
            IDictionary<Tuple<int, int>, Tuple<Point, Vector>> dict_edgeCenter_edge,
            bool isInPlanCalculation)
        {
            // Cleared first so that Elements2D ends up holding only the elements created in this
            // pass.
            analysisModel.Elements2D.Clear();

            // Passed to every MapElementToNode call, so node mappings made for one element are
            // seen by later elements in all regions.
            IDictionary<int, int> nodeIdMap = new Dictionary<int, int>();

            var dict_intersectionRegion2DFemElement_new = new Dictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>>();

            foreach (KeyValuePair<IRegion2D, IList<Tuple<IFemElement2D, double>>> kvp_intersectionRegion2Dfe in dictIntersectionRegion2DFemElement2D)
            {
                var kvp_key = kvp_intersectionRegion2Dfe.Key; //Region2D
                var kvp_val = kvp_intersectionRegion2Dfe.Value; //List<Tuple<FemElement2D, double>>

                // One list per region, filled in the order of the source list.
                var intersectionRegion2DFemElement_new = new List<Tuple<IFemElement2D, double>>();

                foreach (Tuple<IFemElement2D, double> kvp_val_head in kvp_val)
                {
                    IList<int> edgeIds = new List<int>();

                    // FE to modify
                    FemElement2D feMod = new FemElement2D();

                    // This id is the one used for the model, for RegisterElement, for
                    // dictIdMemberFe2D and for PointsById.
                    feMod.FemElementId = cBushPropertySetter.NextElementId();

                    feMod.ElementType = kvp_val_head.Item1.ElementType;

                    // Node ids go into edgeIds in corner order; that order fixes the edges and the
                    // sign of the area below.
                    feMod.Node1 = MapElementToNode(feMod, kvp_val_head.Item1.Node1, concreteMatchData.LayerIndexById, nodeIdMap, dict_id_node, concreteMatchData.ElementsByLayer, isInPlanCalculation);
                    edgeIds.Add(feMod.Node1);
                    feMod.Node2 = MapElementToNode(feMod, kvp_val_head.Item1.Node2, concreteMatchData.LayerIndexById, nodeIdMap, dict_id_node, concreteMatchData.ElementsByLayer, isInPlanCalculation);
                    edgeIds.Add(feMod.Node2);
                    feMod.Node3 = MapElementToNode(feMod, kvp_val_head.Item1.Node3, concreteMatchData.LayerIndexById, nodeIdMap, dict_id_node, concreteMatchData.ElementsByLayer, isInPlanCalculation);
                    edgeIds.Add(feMod.Node3);
                    // Only quads get a fourth node, so edgeIds holds either 3 or 4 ids.
                    if (feMod.IsQuad)
                    {
                        feMod.Node4 = MapElementToNode(feMod, kvp_val_head.Item1.Node4, concreteMatchData.LayerIndexById, nodeIdMap, dict_id_node, concreteMatchData.ElementsByLayer, isInPlanCalculation);
                        edgeIds.Add(feMod.Node4);
                    }

                    feMod.NumThicknessControlPoints = numThicknessControlPoints;

                    analysisModel.Elements2D.Add(feMod);

                    cBushPropertySetter.RegisterElement(feMod, feMod.FemElementId);

                    intersectionRegion2DFemElement_new.Add(Tuple.Create((IFemElement2D)feMod, kvp_val_head.Item2));

                    // Maps the new element id back to the source element it was built from.
                    dictIdMemberFe2D.Add(feMod.FemElementId, kvp_val_head.Item1);

                    concreteMatchData.ElementWeights.Add(feMod, kvp_val_head.Item2);

                    Point nP0, nP1, nP2, tempPoint;

                    // The mapped node ids must be keys of dict_id_node, or the indexer throws.
                    nP0 = dict_id_node[edgeIds[0]];
                    nP1 = dict_id_node[edgeIds[1]];
                    nP2 = dict_id_node[edgeIds[2]];

                    IList<Tuple<Point, Vector>> edges = new List<Tuple<Point, Vector>>();

                    // Each edge is stored as its start point plus the vector to the next corner,
                    // and the last edge closes back to nP0.
                    edges.Add(new Tuple<Point, Vector>(nP0, nP1 - nP0));
                    edges.Add(new Tuple<Point, Vector>(nP1, nP2 - nP1));

                    double area2 = 0;

                    Point center;

                    if(feMod.IsQuad)
                    {
                        tempPoint = dict_id_node[edgeIds[3]];
                        edges.Add(new Tuple<Point, Vector>(nP2, tempPoint - nP2));
                        edges.Add(new Tuple<Point, Vector>(tempPoint, nP0 - tempPoint));
                        // The centre is the plain average of the corners.
                        center = new Point((nP0.X + nP1.X + nP2.X + tempPoint.X) / 4.0, (nP0.Y + nP1.Y + nP2.Y + tempPoint.Y) / 4.0);
                        // Shoelace formula over corners 0,1,2,3: positive for counterclockwise
                        // order, negative for clockwise; the square (0,0),(1,0),(1,1),(0,1) gives
                        // 0.5*(0+1+1+0) = 1.
                        area2 = 0.5 * (nP0.X * (nP1.Y - tempPoint.Y) + nP1.X * (nP2.Y - nP0.Y) + nP2.X * (tempPoint.Y - nP1.Y) + tempPoint.X * (nP0.Y - nP2.Y));
                    }
                    else
                    {
                        edges.Add(new Tuple<Point, Vector>(nP2, nP0 - nP2));
                        center = new Point((nP0.X + nP1.X + nP2.X) / 3.0, (nP0.Y + nP1.Y + nP2.Y) / 3.0);
                        // Same signed formula for three corners: (0,0),(2,0),(0,2) gives 0.5*4 =
                        // 2, and listing them in reverse gives -2.
                        area2 = 0.5 * (nP0.X * nP1.Y + nP1.X * nP2.Y + nP2.X * nP0.Y - nP0.X * nP2.Y - nP1.X * nP0.Y - nP2.X * nP1.Y);
                    }

                    // The centre is keyed by element id here, while ForcesByDepth and
                    // StrainsByDepth use the centre's X and Y as keys with the element id as
                    // value.
                    concreteMatchData.PointsById.Add(feMod.FemElementId, center);
                    concreteMatchData.ForcesByDepth.Add(center.X, feMod.FemElementId);
                    concreteMatchData.StrainsByDepth.Add(center.Y, feMod.FemElementId);

                    // The signed area is stored without taking its absolute value.
                    feMod.Area = area2;

                    foreach (Tuple<Point, Vector> edge in edges)
                    {
                        // Each key is the ordered pair (node k, next node), with the last node
                        // wrapping to the first, so an edge walked in reverse by a neighbour gets
                        // its own key. Only the first entry for a key is kept. This loop covers
                        // every edge by itself, so later passes of the outer foreach find their
                        // keys present and add nothing.
                        for (int k = 0; k < edgeIds.Count; k++)
                        {
                            var edgeKey = Tuple.Create(edgeIds[k], edgeIds[k < edgeIds.Count - 1 ? k + 1 : 0]);
                            if (!dict_edgeCenter_edge.ContainsKey(edgeKey))
                            {
                                dict_edgeCenter_edge.Add(edgeKey, edges[k]);
                            }
                        }
                    }
                }

                // Region keys stay unique here because they come from the keys of the input
                // dictionary.
                dict_intersectionRegion2DFemElement_new.Add(kvp_key, intersectionRegion2DFemElement_new);
            }

            return dict_intersectionRegion2DFemElement_new;
        }


        /// <summary>
        /// Builds the tendon model for testCase with a null tendon list and a fresh
        /// TendonElementMaps, so maps from an earlier call do not carry over.
        /// </summary>
        private void AnalyzeLoadCase(
            IDRCalcCase2D testCase,
            bool isInPlanCalculation,
            bool calc_in_plane,
            SolverLoadCase stress_case_for_stiff_reinf_list,
            bool include_all_stiffening_rebars)
        {
            var tendonElementMaps = new TendonElementMaps();
            CreateTendonModel(testCase,
                (IList<ITendon2D>)null,
                isInPlanCalculation, // isInPlanCalculation
                calc_in_plane,
                stress_case_for_stiff_reinf_list,
                false,
                tendonElementMaps,
                include_all_stiffening_rebars );
        }

        #endregion

    }
}
