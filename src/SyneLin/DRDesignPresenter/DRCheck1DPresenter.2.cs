/*
 * Colours the tendon results of a nonlinear 2D result with a code-check value that is evaluated
 * against the wall elements around each tendon. The method first gathers tendon (1D) and wall (2D)
 * results for the requested increment. When the last prestressing or construction increment is
 * earlier than the requested one, it also gathers a second set at that increment. Next it indexes
 * the nodes and vertices of the checked wall elements, sorted by coordinate. For every tendon
 * result element it finds the wall points inside a padded box around the element and evaluates the
 * check against each intersecting element, keeping the largest value per position. The filled
 * results then go to DRResult1DPresenter.BuildScene, and a legend scene is chosen.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation2D.Mesh;
using CI.Presentation2D.Resources;
using CI.SceneDrw2D;
using CI.SceneDrw2D.IO;
using CI.SceneDrw2D.Style;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Třída s metodami pro vkládání výsledků normových posouzení 1D prvků
    /// </summary>
    public static partial class DRCheck1DPresenter
    {
        /// <summary>
        /// Writes the check values into slot 0 of each tendon result position and draws the scene;
        /// paletteType and typePresentation are accepted but the body passes its own palette choice
        /// to BuildScene.
        /// </summary>
        public static void DrawTendonDecompressionValue(IDictionary<Scene2D, TendonScene> scenes,
            CheckValue1D2 value, string valueName, IValueConverter valueConverter, IDRModel2D model,
            IDRDResultNonLinear result, double reinforcementScale, Matrix matrix, int increment, TypePresentationReinforcement typePresentation, bool onlyCheckedParts,
            PaletteType paletteType, string sceneLabel, out Scene2D sceneLegend, bool sr = false)
        {
            // Assigned first so that every early return leaves the out parameter defined as null.
            sceneLegend = null;
            if (result == null)
                return;
            // All the drawing happens only when the result's model is an IDRModel2D; otherwise the
            // method ends with a null legend.
            IDRModel2D resultModel = result.Model as IDRModel2D;
            //Kontrola pro tendony
            if (resultModel != null)
            {
                if (scenes == null)
                    return;
                // A tendon shown in several scenes is taken once, so its results are not collected
                // twice.
                IEnumerable<ITendon2D> tendons = scenes.SelectMany(x => x.Value.Tendons).Distinct();
                if (model == null || tendons == null || !tendons.Any())
                    return;
                // Every scene gets an empty list up front, so the indexer used when filling it
                // cannot fail on a missing key; these lists become the per-scene element sets
                // given to BuildScene.
                IDictionary<Scene2D, IList<IFemElement1D>> redistributedFem1Ds = new Dictionary<Scene2D, IList<IFemElement1D>>();
                foreach (KeyValuePair<Scene2D, TendonScene> scene in scenes)
                {
                    redistributedFem1Ds.Add(scene.Key, new List<IFemElement1D>());
                }

                // Node ids whose check state is non-zero; used by the onlyCheckedParts filter on
                // tendon elements.
                HashSet<int> checkedNodeIds = new HashSet<int>(result.AnalysisModel.NodeCheckStates.Where(x => x.Value != 0).Select(x => x.Key));

                //results
                IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> element1DResults = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                // The second result sets stay null unless an earlier prestressing or construction
                // increment is found, and null is then passed on to value.Calculate as the second
                // inputs.
                IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> element1DResults2 = null;
                IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> element2DResults = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> element2DResults2 = null;

                // -1 means no earlier increment was found. Example: prestressing increments {1, 3}
                // with increment 5 give 3, and the second sets are created because 3 < 5; with
                // increment 3 the value is 3 but no second sets are created; with increment 2 it
                // stays -1 and construction increments are tried.
                int calculatedIncrement = -1;
                IEnumerable<int> prestressIncrements = result.GetIncrements(SubCaseType.Prestressing);
                if (prestressIncrements.Any())
                {
                    int lastIncrement = prestressIncrements.Max();
                    if (lastIncrement <= increment)
                        calculatedIncrement = lastIncrement;
                    if (lastIncrement < increment)
                    {
                        element1DResults2 = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        element2DResults2 = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }
                }

                // Construction increments are consulted only when prestressing gave no increment
                // at or below the requested one.
                if (calculatedIncrement == -1)
                {
                    IEnumerable<int> constructionIncrements = result.GetIncrements(SubCaseType.Construction);
                    if (constructionIncrements.Any())
                    {
                        int lastIncrement = constructionIncrements.Max();
                        if (lastIncrement <= increment)
                            calculatedIncrement = lastIncrement;
                        if (lastIncrement < increment)
                        {
                            element1DResults2 = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                            element2DResults2 = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                        }
                    }
                }

                // Node coordinates keyed by node id, used for tendon ends and wall element nodes;
                // the next dictionary holds vertex coordinates keyed by vertex id, used for poly
                // element vertices.
                Dictionary<int, Point> node2DResults = result.AnalysisModel.Nodes.ToDictionary(x => x.Key, x => x.Value.GetPoint2D2());
                Dictionary<int, Point> nodes2DResults = result.AnalysisModel.Vertices.ToDictionary(x => x.Id, x => x.Point.GetPoint2D2());
                // The nominal tendon diameter is used below as padding around each tendon
                // element's search box.
                double depthModel = result.AnalysisModel.CalculatingTendons.NominalTendonDiameter;

                IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> assocResults1D = value.ResLCs;
                // Groups the assigned result cases by result type, so each distinct 1D result type
                // is fetched once per tendon.
                List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> element1DAssocResults = assocResults1D.Where(x => x.Value != null)
                                                   .GroupBy(x => x.Value.Item1)
                                                   .Select(x =>
                                                   {
                                                       IList<Tuple<string, int>> val = new List<Tuple<string, int>>();
                                                       foreach (var item in x)
                                                       {
                                                           val.Add(Tuple.Create(item.Key, item.Value.Item2));
                                                       }

                                                       return Tuple.Create(x.Key, val);
                                                   })
                                                   .ToList();

                foreach (ITendon2D tendon in tendons)
                {
                    // Elements are added to the per-scene lists only for the first result type of
                    // each tendon; later types hold the same elements, so this keeps the lists
                    // free of duplicates.
                    bool firstResultType = true;
                    foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> assocResult in element1DAssocResults)
                    {
                        // Results at the requested increment; they go into the primary set.
                        IEnumerable<ResultElement1D> tendonResults = result.GetTendonResults(assocResult.Item1, tendon, increment);
                        IEnumerable<ResultElement1D> filteredResults = null;
                        if (tendonResults != null)
                        {
                            // Results are kept only for elements whose begin and end nodes both
                            // have a non-zero check state.
                            if (onlyCheckedParts)
                                filteredResults = tendonResults.Where(x => checkedNodeIds.Contains(x.Element.BeginNodeId) && checkedNodeIds.Contains(x.Element.EndNodeId));
                            else
                                filteredResults = tendonResults;

                            if (filteredResults != null)
                            {
                                // The list for a result type is created the first time any tendon
                                // yields results of that type.
                                if (!element1DResults.TryGetValue(assocResult.Item1, out List<ResultElement1D> resultList))
                                {
                                    resultList = new List<ResultElement1D>();
                                    element1DResults.Add(assocResult.Item1, resultList);
                                }

                                resultList.AddRange(filteredResults);

                                if (firstResultType)
                                {
                                    // A tendon can belong to several scenes, and its elements are
                                    // added to each of them.
                                    IEnumerable<KeyValuePair<Scene2D, TendonScene>> tendonScenes = scenes.Where(x => x.Value.Tendons.Contains(tendon));
                                    foreach (ResultElement1D tendonResult in filteredResults)
                                    {
                                        foreach (KeyValuePair<Scene2D, TendonScene> tendonScene in tendonScenes)
                                        {
                                            redistributedFem1Ds[tendonScene.Key].Add(tendonResult.Element);
                                        }
                                    }

                                    firstResultType = false;
                                }
                            }
                        }

                        // True only when an earlier increment strictly below the requested one was
                        // found; in exactly that case the block that set it also created the
                        // second dictionaries.
                        if (calculatedIncrement > -1 && calculatedIncrement < increment)
                        {
                            // The same tendon results are read again at the earlier increment,
                            // with the same checked-node filter.
                            tendonResults = result.GetTendonResults(assocResult.Item1, tendon, calculatedIncrement);
                            filteredResults = null;
                            if (tendonResults != null)
                            {
                                if (onlyCheckedParts)
                                    filteredResults = tendonResults.Where(x => checkedNodeIds.Contains(x.Element.BeginNodeId) && checkedNodeIds.Contains(x.Element.EndNodeId));
                                else
                                    filteredResults = tendonResults;

                                if (filteredResults != null)
                                {
                                    if (!element1DResults2.TryGetValue(assocResult.Item1, out List<ResultElement1D> resultList2))
                                    {
                                        resultList2 = new List<ResultElement1D>();
                                        element1DResults2.Add(assocResult.Item1, resultList2);
                                    }

                                    resultList2.AddRange(filteredResults);
                                }
                            }
                        }
                    }
                }

                // The 2D result cases are grouped the same way, giving one entry per distinct wall
                // result type.
                IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> assocResults2D = value.ResLCs2D;
                List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> element2DAssocResults = assocResults2D.Where(x => x.Value != null)
                                                   .GroupBy(x => x.Value.Item1)
                                                   .Select(x =>
                                                   {
                                                       IList<Tuple<string, int>> val = new List<Tuple<string, int>>();
                                                       foreach (var item in x)
                                                       {
                                                           val.Add(Tuple.Create(item.Key, item.Value.Item2));
                                                       }

                                                       return Tuple.Create(x.Key, val);
                                                   })
                                                   .ToList();

                // Wall results are gathered for every wall of the result model, without the
                // checked-node filter that the tendons use.
                foreach (Wall2D wall in resultModel.Elements.GetClassifiedMembers().OfType<Wall2D>())
                {
                    foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> assocResult in element2DAssocResults)
                    {
                        IEnumerable<ResultElement2D> wallResults = result.GetWallResults(assocResult.Item1, wall, increment);
                        if (wallResults != null)
                        {
                            if (!element2DResults.TryGetValue(assocResult.Item1, out List<ResultElement2D> resultList))
                            {
                                resultList = new List<ResultElement2D>();
                                element2DResults.Add(assocResult.Item1, resultList);
                            }

                            resultList.AddRange(wallResults);
                        }

                        if (calculatedIncrement > -1 && calculatedIncrement < increment)
                        {
                            wallResults = result.GetWallResults(assocResult.Item1, wall, calculatedIncrement);
                            if (wallResults != null)
                            {
                                if (!element2DResults2.TryGetValue(assocResult.Item1, out List<ResultElement2D> resultList2))
                                {
                                    resultList2 = new List<ResultElement2D>();
                                    element2DResults2.Add(assocResult.Item1, resultList2);
                                }

                                resultList2.AddRange(wallResults);
                            }
                        }
                    }
                }

                // When the earlier increment equals the requested one, the second sets point to
                // the primary sets, so value.Calculate receives the same data twice instead of
                // null.
                if (calculatedIncrement == increment)
                {
                    element1DResults2 = element1DResults;
                    element2DResults2 = element2DResults;
                }

                // resultSummary is used below to map a FEM element id to the id of its tendon.
                var checkedElements = GetCheckedElements(result);
                var resultSummary = GetResultSummary(result);
                Member2DAttribute memberAttribute = ((ModelBase)model.Elements).GetAttribute<Member2DAttribute>();
                if (memberAttribute != null)
                {
                    memberAttribute.Update();
                }

                IDRCalcCase calcCase = result.CalcCase;

                // These coordinate lists hold one entry per wall node or vertex; they are sorted
                // later for the range search around each tendon element.
                List<Tuple<int, double>> nodeXValues = new List<Tuple<int, double>>();
                List<Tuple<int, double>> nodeYValues = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexXValues = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexYValues = new List<Tuple<int, double>>();
                // Maps a node id to the checked wall elements that use it; the second map does the
                // same for poly element vertex ids.
                Dictionary<int, IList<IAnalysisElemBase>> cableConnectedElements = new Dictionary<int, IList<IAnalysisElemBase>>();
                Dictionary<int, IList<IAnalysisElemBase>> cableConnectedElements2 = new Dictionary<int, IList<IAnalysisElemBase>>();
                IList<IAnalysisElemBase> connectedElements = null;

                // Only checked triangle or quadrilateral elements whose member, matched by
                // recalculation number, is a Wall2D are indexed.
                foreach (IFemElement2D element in result.AnalysisModel.Elements2D)
                {
                    if (checkedElements.Contains(element))
                    {
                        if (resultModel.Elements.GetClassifiedMembers().FirstOrDefault(x => x.ReCalculationNumber == element.ReCalculationNumber) is Wall2D)
                        {
                            // Quadrilaterals contribute 4 nodes and triangles 3.
                            for (int k = 0; k < (element.IsQuadrilateral ? 4 : 3); k++)
                            {
                                int nodeId = element.GetNodeId(k);
                                // A node's coordinates are recorded only when it is first met, so
                                // each node appears once in the coordinate lists even though
                                // several elements share it.
                                if (!cableConnectedElements.TryGetValue(nodeId, out connectedElements))
                                {
                                    connectedElements = new List<IAnalysisElemBase>();
                                    cableConnectedElements.Add(nodeId, connectedElements);
                                    Point p = node2DResults[nodeId];
                                    nodeXValues.Add(Tuple.Create(nodeId, p.X));
                                    nodeYValues.Add(Tuple.Create(nodeId, p.Y));
                                }

                                connectedElements.Add(element);
                            }
                        }
                    }
                }

                // A poly element adds its centre node to the node map and each of its vertices to
                // the vertex map.
                foreach (IFemElement2DPoly element in result.AnalysisModel.PolyElements)
                {
                    if (checkedElements.Contains(element))
                    {
                        if (resultModel.Elements.GetClassifiedMembers().FirstOrDefault(x => x.ReCalculationNumber == element.ReCalculationNumber) is Wall2D)
                        {
                            int centerId = element.CenterNodeId;
                            if (!cableConnectedElements.TryGetValue(centerId, out connectedElements))
                            {
                                connectedElements = new List<IAnalysisElemBase>();
                                cableConnectedElements.Add(centerId, connectedElements);
                                Point p = node2DResults[centerId];
                                nodeXValues.Add(Tuple.Create(centerId, p.X));
                                nodeYValues.Add(Tuple.Create(centerId, p.Y));
                            }

                            connectedElements.Add(element);

                            foreach (int vertexId in element.VertexIds)
                            {
                                if (!cableConnectedElements2.TryGetValue(vertexId, out connectedElements))
                                {
                                    connectedElements = new List<IAnalysisElemBase>();
                                    cableConnectedElements2.Add(vertexId, connectedElements);
                                    Point p = nodes2DResults[vertexId];
                                    vertexXValues.Add(Tuple.Create(vertexId, p.X));
                                    vertexYValues.Add(Tuple.Create(vertexId, p.Y));
                                }

                                connectedElements.Add(element);
                            }
                        }
                    }
                }

                // Sorting by coordinate lets BetweenElementTree return an index range of the
                // entries whose coordinate lies between two bounds.
                nodeXValues = nodeXValues.OrderBy(x => x.Item2).ToList();
                nodeYValues = nodeYValues.OrderBy(y => y.Item2).ToList();
                vertexXValues = vertexXValues.OrderBy(x => x.Item2).ToList();
                vertexYValues = vertexYValues.OrderBy(y => y.Item2).ToList();

                #region  Cross section

                // Both start empty and are passed to IntersectionResults for every position.
                Dictionary<int, IList<Point>> crossSections = new Dictionary<int, IList<Point>>();

                Dictionary<IFemElement2D, double> shellResults = new Dictionary<IFemElement2D, double>();

                #endregion

                // The first collected result type serves as the reference list; the other types'
                // lists are read with the same indices i and resultIndex, so all lists must line
                // up element by element.
                ResultElement1DReader.ResultType element1DResultsType = element1DResults.Keys.First();
                ResultElement2DReader.ResultType element2DResultsType = element2DResults.Keys.First();

                // Maps each wall element to its index in the reference 2D list; that index then
                // selects the same element in every result type's list.
                Dictionary<IAnalysisElemBase, int> element2DResultsDic = new Dictionary<IAnalysisElemBase, int>();
                for (int i = 0; i < element2DResults[element2DResultsType].Count; i++)
                {
                    element2DResultsDic.Add(element2DResults[element2DResultsType][i].Element, i);
                }

                IList<Tuple<IBaseBar2D, ResultElement1D>> eleBars = new List<Tuple<IBaseBar2D, ResultElement1D>>();

                for (int i = 0; i < element1DResults[element1DResultsType].Count; i++)
                {
                    ResultElement1D resultElement = element1DResults[element1DResultsType][i];
                    // The tendon owning this FEM element is found through resultSummary; it
                    // supplies the length used for the zone and is passed to Calculate.
                    ITendon2D tendon = resultModel.Elements.Tendons.FirstOrDefault(x => resultSummary.TryGetValue(resultElement.Element.Id, out int tendonId) && x.Id == tendonId);
                    Point p1 = node2DResults[resultElement.Element.BeginNodeId];
                    Point p2 = node2DResults[resultElement.Element.EndNodeId];
                    // direction is the unit vector from begin to end node; normal is that vector
                    // rotated a quarter turn and normalised; extents starts as the box spanning
                    // both end nodes.
                    Vector rVector = p2 - p1;
                    Vector direction = rVector;
                    direction.Normalize();
                    Point pCenter = p1 + rVector / 2;
                    Vector normal = new Vector(-rVector.Y, rVector.X);
                    normal.Normalize();
                    Rect extents = new Rect(p1, p2);

                    // The half-width of the search zone scales with the tendon length: a tendon
                    // 2.0 long gives l = 2.0 × 15 / 2 = 15.0.
                    double l = tendon.Length * 15d / 2d;

                    List<IEmbedmentZone> zones = new List<IEmbedmentZone>();
                    // A single zone is built from 0.5 and ±l.
                    zones.Add(new EmbedmentZone(0.5, l, -l));

                    IList<IEmbedmentZone> embedmetZone = zones;
                    Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> partData = new Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>>(
                                                                                            new Tuple<Point, Vector>(p1, rVector), embedmetZone);

                    // With one zone, j = 0 is also the last index, and the box grows across the
                    // normal by the zone limits plus depthModel. Lengthwise it runs from
                    // depthModel behind p1 to depthModel past p2, because multiplier stays 1 and
                    // c2 lands on p2. Example: p1 (0,0), p2 (4,0), depth 0.1 give c (-0.1,0) and
                    // c2 (4.1,0).
                    for (int j = 0; j < zones.Count; j++)
                    {
                        if (j == 0)
                        {
                            Point c = p1 - direction * depthModel;
                            Point p = c + normal * (zones[j].UpperLimit + depthModel);
                            extents.Union(p);

                            p = c + normal * (zones[j].LowerLimit - depthModel);
                            extents.Union(p);
                        }

                        double multiplier = 1;
                        // With several zones, an inner zone's section would sit midway between its
                        // origin and the next zone's origin along the element.
                        if (j < zones.Count - 1)
                        {
                            multiplier = (zones[j].Origin + zones[j + 1].Origin) / 2;
                        }

                        Point c2 = p1 + (rVector * multiplier);
                        if (j == zones.Count - 1)
                        {
                            c2 = c2 + (direction * depthModel);
                        }

                        Point p3 = c2 + normal * (zones[j].UpperLimit + depthModel);
                        extents.Union(p3);

                        p3 = c2 + normal * (zones[j].LowerLimit - depthModel);
                        extents.Union(p3);
                    }

                    //search first index
                    int indexX1 = -1;
                    int indexX2 = -1;
                    int indexY1 = -1;
                    int indexY2 = -1;
                    IList<int> indexFirstNearPoint = null;
                    // Both the X range and the Y range must be found before the candidate points
                    // are searched; a System.Windows.Rect has its smaller Y at the top.
                    if (BetweenElementTree(nodeXValues, extents.TopLeft.X, extents.TopRight.X, ref indexX1, ref indexX2)
                        && BetweenElementTree(nodeYValues, extents.TopLeft.Y, extents.BottomLeft.Y, ref indexY1, ref indexY2))
                    {
                        indexFirstNearPoint = PlatesSearchPoint(nodeXValues, indexX1, indexX2, nodeYValues, indexY1, indexY2);
                    }

                    // The indices are reset so the vertex search does not start from the node
                    // search's results.
                    indexX1 = -1;
                    indexX2 = -1;
                    indexY1 = -1;
                    indexY2 = -1;
                    // The same box search runs on the poly element vertices.
                    IList<int> indexSecondNearPoint = null;
                    if (BetweenElementTree(vertexXValues, extents.TopLeft.X, extents.TopRight.X, ref indexX1, ref indexX2)
                        && BetweenElementTree(vertexYValues, extents.TopLeft.Y, extents.BottomLeft.Y, ref indexY1, ref indexY2))
                    {
                        indexSecondNearPoint = PlatesSearchPoint(vertexXValues, indexX1, indexX2, vertexYValues, indexY1, indexY2);
                    }
                    //End find index

                    double tempResult = double.NaN;
                    // Every result position along the element gets its own check value.
                    for (int k = 0; k < resultElement.Positions.Count; k++)
                    {
                        tempResult = double.NaN;
                        // With no wall node or vertex near the element, NaN is stored for every
                        // position.
                        if (indexFirstNearPoint == null && indexSecondNearPoint == null)
                        {
                            resultElement.Positions[k].SetValue(0, (float)tempResult);
                        }
                        else
                        {
                            // Position k of element i is taken from every 1D result type, plus
                            // from the second set when it exists.
                            IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> element1DPositions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                            IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> element1DPositions2 = (element1DResults2 != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null);
                            foreach (ResultElement1DReader.ResultType resultType in element1DResults.Keys)
                            {
                                element1DPositions.Add(resultType, element1DResults[resultType][i].Positions[k]);

                                if (element1DResults2 != null)
                                {
                                    element1DPositions2.Add(resultType, element1DResults2[resultType][i].Positions[k]);
                                }
                            }

                            double stress = ComputeTendonStress(result, resultElement.Element.PhysicalParameter, resultElement.Positions[k].Position);

                            // Each tuple carries the wall node id used to pick result nodes
                            // (Item1), the wall element (Item3) and a value that is passed to the
                            // check as both x and y (Item4); pCenter is passed by reference.
                            foreach (Tuple<int, bool, IAnalysisElemBase, double> intResult in IntersectionResults(crossSections, indexFirstNearPoint, indexSecondNearPoint, result, cableConnectedElements, cableConnectedElements2, node2DResults, nodes2DResults, shellResults, ref pCenter, increment, partData, depthModel))
                            {
                                IAnalysisElemBase element = intResult.Item3;
                                IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultNodes = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                                IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultNodes2 = (element2DResults2 != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null);
                                // The element's index in the reference list selects its results in
                                // every 2D result type.
                                int resultIndex = element2DResultsDic[element];

                                foreach (ResultElement2DReader.ResultType resultType in element2DResults.Keys)
                                {
                                    // The result node matching the intersection node id is taken;
                                    // FirstOrDefault gives null when the element has no such node.
                                    resultNodes.Add(resultType, element2DResults[resultType][resultIndex].Nodes.FirstOrDefault(x => x.Id == intResult.Item1));

                                    if (element2DResults2 != null)
                                    {
                                        resultNodes2.Add(resultType, element2DResults2[resultType][resultIndex].Nodes.FirstOrDefault(x => x.Id == intResult.Item1));
                                    }
                                }

                                // The member part is matched by recalculation number and may be
                                // null.
                                MemberPart2D memberPart = resultModel.Elements.GetClassifiedMembers().OfType<MemberPart2D>().FirstOrDefault(x => x.ReCalculationNumber == element.ReCalculationNumber);

                                IDictionary<string, double> m1 = new Dictionary<string, double>();
                                // Each variable the check needs is read from the tendon element
                                // and the intersecting wall element.
                                foreach (string variableName in value.VariableNames)
                                {
                                    m1.Add(variableName, GetElementValue(result.AnalysisModel, resultElement.Element, element, variableName));
                                }

                                m1.Add("x", intResult.Item4);
                                m1.Add("y", intResult.Item4);

                                // The check is evaluated from the primary and second 1D and 2D
                                // data at this position.
                                double checkValue = value.Calculate(element1DPositions, resultNodes, element1DPositions2, resultNodes2, null, memberPart, tendon, model, calcCase, m1);

                                // When a value name is given, the named tested value replaces the
                                // calculated one and defaults to 0 when absent. For names holding
                                // the serviceability separator, a value below 1e-9 in magnitude
                                // becomes -1.
                                if (!string.IsNullOrEmpty(valueName))
                                {
                                    if (!value.TestedValues.TryGetValue(valueName, out checkValue))
                                    {
                                        checkValue = 0;
                                    }

                                    if (valueName.IndexOf(Formater.SERVICEABILITY_SEPARATOR, 0, StringComparison.OrdinalIgnoreCase) != -1 && Math.Abs(checkValue) < 1e-09)
                                    {
                                        checkValue = -1;
                                    }
                                }

                                // NaN from the check is turned into 0 so it cannot spoil the
                                // maximum below.
                                if (double.IsNaN(checkValue))
                                    checkValue = 0;

                                // The position keeps the largest value over all intersecting
                                // elements; the NaN start makes the first value win. Example:
                                // values 0.2, -1 and 0.5 give 0.5.
                                if (double.IsNaN(tempResult))
                                {
                                    tempResult = checkValue;
                                }
                                else
                                {
                                    tempResult = Math.Max(checkValue, tempResult);
                                }
                            }

                            // The combined value is written into slot 0 of the position as a
                            // float.
                            resultElement.Positions[k].SetValue(0, (float)tempResult);
                        }
                    }

                    // The tendon is paired with its result element for BuildScene; the tendon is
                    // cast to IBaseBar2D here.
                    eleBars.Add(new Tuple<IBaseBar2D, ResultElement1D>((IBaseBar2D)tendon, element1DResults[element1DResultsType][i]));
                }

                // The range starts empty and is passed by reference to BuildScene.
                double refMin = double.PositiveInfinity;
                double refMax = double.NegativeInfinity;
                // A value name holding the serviceability separator marks a crack check, which
                // selects the M3D palette and a separate crack legend.
                bool elementIsCrack = !string.IsNullOrEmpty(valueName) && valueName.IndexOf(Formater.SERVICEABILITY_SEPARATOR, 0, StringComparison.OrdinalIgnoreCase) != -1;
                Scene2D scene;

                // Builds the scene from the tendon and result pairs, with unbounded value limits
                // and the per-scene element lists gathered above.
                DRResult1DPresenter.BuildScene(eleBars, 0, result, sceneLabel, valueConverter, double.NegativeInfinity,
                                                    double.PositiveInfinity, reinforcementScale, matrix,
                    redistributedFem1Ds, elementIsCrack ? TenzorPallete.M3D : TenzorPallete.Standard, null,
                                                    out scene, ref refMin, ref refMax, sr, -1, false, true);

                // A crack check gets its own legend scene, labelled with the value 1 converted as
                // a crack width; otherwise the built scene itself is returned as the legend.
                if (elementIsCrack)
                    sceneLegend = Check1DPresenter.CreateCheckScene(sceneLabel,
                        string.Format(Resources.Resources.Check1DPresenter_CreateCheckScene_ValueFormat, valueConverter.Convert(1d, typeof(string), Multidimensional.RCCrackWidth, null)),
                        CrackLegendPalette);
                else
                    sceneLegend = scene;
            }
        }
    }
}
