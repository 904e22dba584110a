/*
 * Finds overlaps among supports with positive stiffness, partially loaded areas and post-tendons
 * in the calculation model, and records an intersection issue on the overlapping elements.
 * CheckPartiallyLoadedAreasIntersection collects these elements from the ICalcCase2D cases and
 * wraps each of their polygons in a ClipItem together with its source element. It then intersects
 * every polygon with each later one through a ClipperController. A pair of tendon sources is
 * compared only when a lookup built from the IDRCalcCase2D hole point supports links their
 * numbers. Issues are written into drmodel.DrModelIssues, and the method returns true on every
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesign.Nonconformity.Issues;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Класс-расширение для работы с DRModel2D.
    /// </summary>
    public static partial class DRModel2DHelper
    {
        /// <summary>
        /// Проверка пересечений элементов расчетной модели.
        /// Элементы, области которых пересекаются, отмечаются как проблема модели.
        /// </summary>
        /// <param name="scriptManager">Скриптовый менеджер</param>
        /// <param name="drmodel">Расчетная модель</param>
        private static bool CheckPartiallyLoadedAreasIntersection(IScriptExecutionContext scriptManager, IDRModel2D drmodel)
        {
            // Есть три область, в которых элементы модели могут пересекаться
            // 1) DistributedPointSupports2D
            // 2) PartiallyLoadedAreas2D
            // 3) Post-Tendons
            
            // Провести проверку и собрать список для дальнейшей обработки
            List<DistributedPointSupport2D> distPointSupports = new List<DistributedPointSupport2D>(drmodel.CalculationCases.OfType<ICalcCase2D>().SelectMany(x => x.LoadLines).OfType<DistributedPointSupport2D>().Where(x => x.Stiffness.Stiffness > 0));
            // Partially loaded areas are taken without any stiffness filter, unlike the supports
            // above.
            List<PartiallyLoadedArea2D> partiallyLoadedAreas2d = drmodel.CalculationCases.OfType<ICalcCase2D>().SelectMany(x => x.LoadLines).OfType<PartiallyLoadedArea2D>().ToList();
            // Tendons come from the Tendons collection of each case, not from LoadLines.
            List<PostTendon2D> postTendon2Ds = drmodel.CalculationCases.OfType<ICalcCase2D>().SelectMany(x => x.Tendons).OfType<PostTendon2D>().ToList();

            // Если в расчетной модели нет объектов в этих категориях, то необходимые проверки и обработку запускать не стоит, так как разруливать нечего
            if ((distPointSupports?.Count ?? 0) + (partiallyLoadedAreas2d?.Count ?? 0) <= 1 && 
                (postTendon2Ds == null || postTendon2Ds.Count() < 1))
            {
                // The check continues only if there are at least two supports and loaded areas
                // together, or any tendon. Supports with zero stiffness were already filtered out
                // above.
                return true;
            }

            // Формируем список настоящих расчетных элементов, которые необходимо будет разруливать
            var drAreas = new List<object>();
            // The combined list keeps the order supports, then areas, then tendons. That order
            // decides which element of an overlapping pair later receives the issue.
            if (distPointSupports != null)
            {
                if (distPointSupports.Count > 0)
                {
                    drAreas.AddRange(distPointSupports);
                }
            }
            if (partiallyLoadedAreas2d != null)
            {
                if (partiallyLoadedAreas2d.Count > 0)
                {
                    drAreas.AddRange(partiallyLoadedAreas2d);
                }
            }
            if (postTendon2Ds != null)
            {
                if (postTendon2Ds.Count() > 0)
                {
                    drAreas.AddRange(postTendon2Ds);
                }
            }

            // Для каждого кабеля собираем номера кабелей, которые встречаются вместе с ним в одном расчетном случае
            var arTendons = new Dictionary<int, HashSet<int>>();
            // Maps the Model2DNum of each hole point support to the numbers of all hole point
            // supports that share a calculation case with it. The set for a number includes that
            // number itself.
            foreach (var drCalcCase in drmodel.CalculationCases.OfType<IDRCalcCase2D>())
            {
                var calcCase2D = drCalcCase;

                if (calcCase2D.HolePointSupports.Count() > 0)
                {
                    // Holds the numbers of every hole point support in this case.
                    var pointSupportsHash = calcCase2D.HolePointSupports.Select(x => x.Item1.Model2DNum).ToHashSet();

                    foreach (var item in calcCase2D.HolePointSupports)
                    {
                        if (arTendons.ContainsKey(item.Item1.Model2DNum))
                        {
                            // A number seen in an earlier case gets the union as a new set. For
                            // example, case 1 with 3 and 5 and case 2 with 3 and 7 give 3 →
                            // {3,5,7}, 5 → {3,5} and 7 → {3,7}.
                            arTendons[item.Item1.Model2DNum] = arTendons[item.Item1.Model2DNum].Concat(pointSupportsHash).ToHashSet();

                        }
                        else
                        {
                            // On first sight the entry refers to this case's set, so numbers first
                            // met in the same case share one set instance until a later merge
                            // replaces it.
                            arTendons[item.Item1.Model2DNum] = pointSupportsHash;
                        }
                    }
                }
            }

            var drAreasPolygons = new List<ClipItem>();
            foreach (var item in drAreas)
            {
                if (item is DistributedPointSupport2D distPointSupport)
                {
                    // Supports and loaded areas are compared by their convex outer bound.
                    drAreasPolygons.Add(new ClipItem { Polygon = distPointSupport.ConvexOuterBound, Source = distPointSupport });
                    continue;
                }

                if (item is PartiallyLoadedArea2D partiallyLoadedArea)
                {
                    drAreasPolygons.Add(new ClipItem { Polygon = partiallyLoadedArea.ConvexOuterBound, Source = partiallyLoadedArea });
                    continue;
                }

                if (item is PostTendon2D postTendon)
                {
                    // A tendon adds up to two polygons, outer and hole, both with the same source.
                    // A curve is used only when it is a polygon.
                    if (postTendon.Tendon.OuterBoundsCurve.IsPolygon)
                    {
                        drAreasPolygons.Add(new ClipItem { Polygon = postTendon.Tendon.OuterBoundsCurve.AsPolygon, Source = postTendon });
                    }
                    if (postTendon.Tendon.HoleBoundsCurves.IsPolygon)
                    {
                        drAreasPolygons.Add(new ClipItem { Polygon = postTendon.Tendon.HoleBoundsCurves.AsPolygon, Source = postTendon });
                    }
                    continue;
                }
            }

            // Обрабатываем последовательно каждую область со всеми оставшимися
            while (drAreasPolygons.Count > 1)
            {
                // Берем первую попавшуюся область и текущую базовую
                var basePolygon = drAreasPolygons.FirstOrDefault();
                // basePolygon and startPolygon are the same first element. The list is then
                // rebuilt without the leading items equal to it.
                var startPolygon = drAreasPolygons.FirstOrDefault();

                // Пересобираем список без текущей базовой области
                drAreasPolygons = drAreasPolygons.SkipWhile(x => x.Equals(startPolygon)).ToList();
                // A null polygon has already been removed from the list, so it is dropped without
                // any comparison.
                if (basePolygon.Polygon is null) continue;

                var resultRegion = new Region2D();
                // The region built from the base polygon is the subject of every intersection in
                // this pass.
                resultRegion.BoundaryPolygon = OperationsWithPolygons.CopyPolygon(basePolygon.Polygon);

                if (resultRegion is null) continue;

                // A fresh clipper is made for each base polygon, and both subject and clip use the
                // non-zero fill rule.
                var polygonClipper = new ClipperController(5d, 1e+07, true);
                polygonClipper.SubjectFillType = PolyFillType.pftNonZero;
                polygonClipper.ClipFillType = PolyFillType.pftNonZero;

                // The inner loop consumes this snapshot, while drAreasPolygons stays intact for
                // the next base passes. Each unordered pair is therefore tested once.
                var partiallyLoadedAreasListForIter = drAreasPolygons.ToList();

                while (partiallyLoadedAreasListForIter.Count > 0)
                {
                    var currentPolygon = partiallyLoadedAreasListForIter.FirstOrDefault();
                    partiallyLoadedAreasListForIter = partiallyLoadedAreasListForIter.SkipWhile(x => x.Equals(currentPolygon)).ToList();

                    // Skips the same item and items of the same element, so a tendon's outer and
                    // hole polygons are never tested against each other.
                    if (basePolygon == currentPolygon) continue;
                    if (basePolygon.Source == currentPolygon.Source) continue;

                    // Пересечение двух кабелей проверяется, только если они встречаются в одном расчетном случае
                    if (basePolygon.Source is Tendon2D && currentPolygon.Source is Tendon2D &&
                        !(arTendons.ContainsKey(basePolygon.Source.Model2DNum) && arTendons[basePolygon.Source.Model2DNum].Contains(currentPolygon.Source.Model2DNum)))
                    {
                        // Two tendon sources are compared only when the base number's set contains
                        // the current number.
                        continue;
                    }

                    // The issue goes to the later-listed element. With A, B, C in order and A
                    // overlapping B, B is marked from that pair and A is not.
                    ModelBase partialyLoadIssueWithAreas = currentPolygon.Source;
                    if (currentPolygon.Polygon is null) continue;

                    var region2 = new Region2D();
                    region2.BoundaryPolygon = OperationsWithPolygons.CopyPolygon(currentPolygon.Polygon);
                    if (region2 is null) continue;

                    // The pieces of the overlap are read back from IntersectResult.
                    polygonClipper.Intersect2(resultRegion, region2);
                    var r = polygonClipper.IntersectResult;

                    // An empty result means the two regions do not overlap.
                    if (!r.Any()) continue;

                    bool thereIsIntersection = false;
                    var loadAreaCharactristics = new Region2DCharacteristics();
                    foreach (var item in r)
                    {
                        var item2DAreaChatacterstics = loadAreaCharactristics[item];

                        // A single piece with absolute area above 1e-06 is enough, and once the
                        // flag is true it stays true. Smaller pieces are ignored.
                        thereIsIntersection = thereIsIntersection ? thereIsIntersection : (Math.Abs(item2DAreaChatacterstics.AbsoluteArea) > 1e-06);
                    }

                    // An element already listed under this issue type is not added again, so it
                    // gets at most one such issue however many areas it overlaps.
                    if (thereIsIntersection && partialyLoadIssueWithAreas != null && !drmodel.DrModelIssues.GetEntities(typeof(IssuePartiallyLoadedAreasIntersection)).Contains(partialyLoadIssueWithAreas))
                    {
                        partialyLoadIssueWithAreas.AddIssue(drmodel.DrModelIssues, typeof(IssuePartiallyLoadedAreasIntersection));
                    }

                    // Resets the clipper before the next pair is intersected.
                    polygonClipper.Clear();
                }

            }

            // The result is true whether or not overlaps were found. Findings are reported only
            // through the model issues.
            return true;

        }

        /// <summary>
        /// Вспомогательный класс для области элемента и самого элемента
        /// </summary>
        private class ClipItem
        {
            /// <summary>
            /// May be null; both the base and the current polygon are checked before clipping.
            /// </summary>
            public IPolygon2D Polygon {  get; set; }
            /// <summary>
            /// Several ClipItems can share one Source, which is why pairs with the same source are
            /// skipped.
            /// </summary>
            public ModelBase Source { get; set; }
        }

    }
}
