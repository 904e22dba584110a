/*
 * Draws one 2D check value as coloured isobands over the member parts held by a set of scenes, and
 * returns the scene legend through an out parameter. Member parts are pooled from all scenes and
 * optionally limited to checked ones. For each part, element results are read per result type at
 * the given increment and recorded in per-type lists, in a result-index map and in per-scene
 * element sets. For concrete values, wall mesh nodes lying inside tendon, prestress, partially
 * loaded area or separation plane polygons are collected first. The chosen result location then
 * picks an isoband strategy, whose output goes to DRResult2DPresenter.CreateResultScene.
 */
namespace SyneLin.DRDesignPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using AnalysisModel;
    using CI.Common.EnumTypes;
    using CI.Common.UnitConverters;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.GraphicModel.Strategy.RegionStrategy;
    using CI.SceneDrw2D;
    using SyneLin.DRDesign;
    using SyneLin.DRDesignCalculator.Check;
    using SyneLin.DRDesignCalculator.Result;

    public static partial class DRCheck2DPresenter
    {
        public static void DrawPartValue(
            IDictionary<Scene2D, HashSet<MemberPart2D>> scenes,
            CheckValue2D value,
            string valueName,
            IValueConverter valueConverter,
            TypeLocationResult2D location,
            bool deformed,
            IDRModel2D model,
            IDRDResultNonLinear result,
            Matrix matrix,
            int increment,
            bool onlyCheckedParts,
            PaletteType paletteType,
            string sceneLabel,
            bool disableErrorInCheck,
            out Scene2D sceneLegend,
            IList<Isoband> userIsobands = null,
            string valueNamePal = null)
        {
            // The out parameter is set first so every early return below leaves the caller with a
            // null legend.
            sceneLegend = null;
            if (result == null)
            {
                return;
            }

            // The model drawn from is the one held by the result, not the model argument; if it is
            // not 2D, nothing is drawn.
            IDRModel2D model2D = result.IdeaModel as IDRModel2D;
            if (model2D != null)
            {
                if (scenes == null)
                {
                    return;
                }

                // Distinct makes a part that appears in several scenes get its results read only
                // once.
                var members = scenes.SelectMany(single => single.Value).Distinct();
                var members2D = members;

                if (onlyCheckedParts)
                {
                    // ToList runs the filter once here instead of on every later enumeration.
                    members2D = members.Where(member => member.CalculatedCheck2D).ToList();
                }

                if (model == null || members2D == null)
                {
                    return;
                }

                // Maps each result name to its result type and array index; with no entries there
                // is nothing to draw.
                IDictionary<string, System.Tuple<ResultElement2DReader.ResultType, int>> result2DNameTypeArrIndex = value.GetCheckResult2DType();
                if (result2DNameTypeArrIndex == null || result2DNameTypeArrIndex.Count == 0)
                {
                    return;
                }

                // Indices of nodes to pass as holes to the strategy; one node shared by several
                // elements can be added more than once.
                var holes = new List<int>();
                if (value.IsConcrete())
                {
                    var concrete = new List<IPolygon2D>();
                    var postTendon = model2D.Get2DElements().OfType<PostTendon2D>();
                    foreach (var tendon in postTendon)
                    {
                        if (tendon.Prestress != null)
                        {
                            concrete.Add(tendon.Prestress.Polygon);
                        }

                        if (tendon.Tendon != null)
                        {
                            concrete.Add(tendon.Tendon.Polygon);
                        }
                    }

                    var partiallyLoadedAreas = model2D.Get2DElements().OfType<PartiallyLoadedArea2D>();
                    foreach (var area in partiallyLoadedAreas)
                    {
                        concrete.Add(area.Polygon);
                    }

                    var distributedpointSupports = model2D.Get2DElements().OfType<DistributedPointSupport2D>();
                    foreach (var distributedpointSupport in distributedpointSupports)
                    {
                        if (distributedpointSupport.SeparationPlane != null)
                        {
                            concrete.Add(distributedpointSupport.SeparationPlane.Polygon);
                        }
                    }

                    // One region test is built over all the collected polygons, so each node is
                    // tested once against all of them.
                    PointInsideRegion2D pointIn2D = new PointInsideRegion2D(concrete);
                    var walls = model2D.Get2DElements().OfType<Wall2D>();
                    foreach (var wall in walls)
                    {
                        var elements = result.GetElements(wall.Get2DMesh());
                        foreach (var element in elements)
                        {
                            var indexElements = element.GetIndexNodes();
                            foreach (var index in indexElements)
                            {
                                // Deformed node coordinates are used for the inside test.
                                var node2D = result.NodesDeformed2D[index];
                                Point p = new Point(node2D.X, node2D.Y);
                                // A node counts as inside within a tolerance of 1e-05.
                                if (pointIn2D.IsPointInsideShape(ref p, 1e-05))
                                {
                                    holes.Add(index);
                                }
                            }
                        }
                    }
                }

                var resultsTypeListIndex = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                // Beam results are left out, and the rest are grouped by result type, e.g. names
                // a→(T,0) and b→(T,2) give one entry (T, [(a,0),(b,2)]); only the type of each
                // entry is read below.
                var resultTypeListInNode = result2DNameTypeArrIndex.Where(r => r.Value.Item1 != ResultElement2DReader.ResultType.Beam).GroupBy(r => r.Value.Item1);
                foreach (var item in resultTypeListInNode)
                {
                    IList<Tuple<string, int>> itemList = new List<Tuple<string, int>>();
                    foreach (var itemSub in item)
                    {
                        itemList.Add(Tuple.Create(itemSub.Key, itemSub.Value.Item2));
                    }

                    var tuple = Tuple.Create(item.Key, itemList);
                    resultsTypeListIndex.Add(tuple);
                }

                var result2DInElements = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                // Every scene gets an empty set up front, so the indexer at the scene lookup below
                // always finds its key.
                var scene2DElements = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();
                foreach (var single in scenes)
                {
                    scene2DElements.Add(single.Key, new HashSet<IAnalysisElemBase>());
                }

                var dictLayer = new Dictionary<int, int>();
                // Every part maps to 0 here, so each value written into dictLayer is 0.
                var dictMemberPart = members2D.ToDictionary(m => m, m => 0);

                foreach (var member in members2D)
                {
                    bool firstType = true;
                    foreach (var elementTypeIndex in resultsTypeListIndex)
                    {
                        var result2D = result.GetResultElement2D(
                         elementTypeIndex.Item1,
                         member,
                         increment);

                        if (result2D != null)
                        {
                            var indexPart = dictMemberPart[member];
                            foreach (var resul2D in result2D)
                            {
                                // Dictionary.Add throws if the same result index is met twice, for
                                // example from a second result type or part returning the same
                                // element result.
                                dictLayer.Add(resul2D.GetIndexResult(), indexPart);
                            }

                            // Results from all parts are pooled into one list per result type.
                            if (!result2DInElements.TryGetValue(elementTypeIndex.Item1, out List<ResultElement2D> result2DElement))
                            {
                                result2DElement = new List<ResultElement2D>();
                                result2DInElements.Add(elementTypeIndex.Item1, result2DElement);
                            }

                            result2DElement.AddRange(result2D);
                        }

                        // Only the first result type that returns results for a part supplies its
                        // elements to the scenes; each element goes into every scene that contains
                        // the part.
                        if (firstType && result2D != null)
                        {
                            var schemes = scenes.Where(single => single.Value.Contains(member));

                            foreach (var resultElement in result2D)
                            {
                                foreach (var scheme in schemes)
                                {
                                    scene2DElements[scheme.Key].Add(resultElement.GetElement());
                                }
                            }

                            firstType = false;
                        }
                    }
                }

                // The strategies' min and max outputs are discarded, so these infinite values
                // reach CreateResultScene unchanged.
                double maxTension = double.NegativeInfinity;
                double minCompress = double.PositiveInfinity;

                IEnumerable<ResultElement2D> strategyGsaisoband = null;

                // -1 when no palette value name is given, otherwise 1; passed on as the last
                // argument of CreateResultScene.
                int iterator = -1;
                if (!string.IsNullOrWhiteSpace(valueNamePal))
                {
                    iterator = 1;
                }

                // A location not listed leaves the isoband source null, and it is still passed on
                // to CreateResultScene.
                switch (location)
                {
                    case TypeLocationResult2D.OnGauss:
                        {
                            // The Gauss-point variants also receive dictLayer; the node and
                            // extrema variants do not.
                            strategyGsaisoband = ConcreteIsoStressOnGauss.GetCalculateMaxMinUtilization(result2DInElements, dictLayer, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }

                    case TypeLocationResult2D.OnNodes:
                        {
                            strategyGsaisoband = ConcreteIsoStressOnNodes.GetCalculateMaxMinUtilization(result2DInElements, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }

                    case TypeLocationResult2D.OnExtrema:
                        {
                            strategyGsaisoband = ConcreteIsoStressOnExtrema.GetCalculateMaxMinUtilization(result2DInElements, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }

                    case TypeLocationResult2D.OnGaussSmooth:
                        {
                            strategyGsaisoband = ConcreteIsoStressOnGaussSmmoth.GetCalculateMaxMinUtilization(result2DInElements, dictLayer, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }

                    case TypeLocationResult2D.OnExtremaSmooth:
                        {
                            strategyGsaisoband = ConcreteIsoStressOnExtremaSmooth.GetCalculateMaxMinUtilization(result2DInElements, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }

                    case TypeLocationResult2D.OnGaussSmoothSame:
                        {
                            strategyGsaisoband = ConcreteIsoStressOnGaussSmoothSame.GetCalculateMaxMinUtilization(result2DInElements, dictLayer, value, valueName, result, (result.IdeaModel as IDRModel2D).Get2DElements(), holes, out _, out _, valueNamePal);
                            break;
                        }
                }

                // The flag before the legend is 1 for a CheckValueConverter with errors enabled,
                // -1 when disableErrorInCheck is set, and 0 for any other converter.
                DRResult2DPresenter.CreateResultScene(strategyGsaisoband, result, 0, sceneLabel, DRLocalLabels.RS_EN_PaletteData, valueConverter, scene2DElements, matrix, minCompress, maxTension, double.NegativeInfinity, double.PositiveInfinity, false, false, valueConverter is CheckValueConverter ? (disableErrorInCheck ? -1 : 1) : 0, out sceneLegend, userIsobands, iterator);
            }
        }
    }
}
