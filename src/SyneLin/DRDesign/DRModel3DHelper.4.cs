/*
 * Checks a 2D model for overlaps among valid distributed point supports, partially loaded areas
 * and the anchorage polygons of post-tensioned tendons, and flags objects whose overlap with
 * another yields a piece of zero rounded area. It gathers their ids, turns each into
 * polygon/object pairs, then compares every pair with all later pairs through a Clipper-based
 * overlay. Two tendons are compared only when they appear together in the tendon results of some
 * calculation case. Findings go onto the model objects as errors, and the method returns true on
 * every path that finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    public static partial class DRModel3DHelper
    {
        private static bool CheckPartiallyLoadedAreaIntersections(DRDesignDRModel2DClearSript.IScriptExecutionContext context, IDRModel2D model)
        {
            // Only supports whose IsValid is true take part in the count and in the check.
            var listD = model?.Supports?.OfType<DistributedPointSupport2D>()?.Where(x => x.IsValid)?.ToList();
            var listP = model?.Members?.OfType<PartiallyLoadedArea2D>()?.ToList();
            var listT = model?.Tendons?.OfType<PostTendon2D>()?.ToList();
            // Returns early when there is at most one valid distributed support and partially
            // loaded area in total and no post-tensioned tendon.
            if ((listD?.Count ?? 0) + (listP?.Count ?? 0) <= 1 && (listT == null || listT?.Count < 1))
                return true;
            // Ids are ordered supports first, then partially loaded areas, then tendons; each step
            // starts over from the next list when the running sequence is null or empty.
            var list = listD?.Select(x => x.Id);
            if (listD == null || listD?.Count < 1)
                list = listP?.Select(x => x.Id);
            else
                list = list?.Concat(listP?.Select(x => x.Id));
            if (list == null || !list?.Any() == true)
                list = listT?.Select(x => x.Id);
            else
                list = list?.Concat(listT?.Select(x => x.Id));
            // Maps each tendon id to the union of tendon ids listed with it in any calculation
            // case's tendon results; for example, case A with tendons 1 and 2 and case B with 2
            // and 3 give 1→{1,2}, 2→{1,2,3}, 3→{2,3}.
            var upMembers = new Dictionary<int, HashSet<int>>();
            var calcCases = model?.CalcCases?.OfType<IDRCalcCase2D>();
            foreach (var calcCase in calcCases)
            {
                if (calcCase is not null)
                {
                    var StressIds = calcCase.TendonResults?.Select(y => y.Item1.Id);
                    foreach (var up in calcCase.TendonResults)
                        if (upMembers.ContainsKey(up.Item1.Id))
                            upMembers[up.Item1.Id] = upMembers?[up.Item1.Id]?.Concat(StressIds)?.ToHashSet();
                        else
                            upMembers.Add(up.Item1.Id, StressIds?.ToHashSet());
                }
            }
            // A support or area adds one pair, while a tendon adds one pair per valid anchorage,
            // both pointing at the same tendon object.
            var intersectedMembers = new List<PolygonModelPair>();
            foreach(var id in list)
            {
                IPolygon2D polygon = null;
                ModelBase prmr = null;
                // An id is matched against supports first, then members, then tendons, so an id
                // found in more than one collection resolves to the first match.
                var member1 = model?.Supports.FirstOrDefault(X => X.Id == id) as DistributedPointSupport2D;
                if (member1 != null)
                {
                    prmr = member1;
                    polygon = member1.Polygon;
                    intersectedMembers.Add(new PolygonModelPair() { Polygon = polygon, Primordial = prmr });
                }
                else
                {
                    var member2 = model?.Members.FirstOrDefault(X => X.Id == id) as PartiallyLoadedArea2D;
                    if (member2 != null)
                    {
                        prmr = member2;
                        polygon = member2.Polygon;
                        intersectedMembers.Add(new PolygonModelPair() { Polygon = polygon, Primordial = prmr });
                    }
                    else
                    {
                        var member3 = model?.Tendons.FirstOrDefault(X => X.Id == id) as PostTendon2D;
                        if (member3 != null)
                        {
                            prmr = member3;
                            if (member3.StartAnchorage.IsValid)
                                intersectedMembers.Add(new PolygonModelPair() { Polygon = member3.StartAnchorage.Polygon, Primordial = prmr });
                            if (member3.EndAnchorage.IsValid)
                                intersectedMembers.Add(new PolygonModelPair() { Polygon = member3.EndAnchorage.Polygon, Primordial = prmr });
                        }
                    }
                }
            }
            // Each pass pops the first pair and compares it with all remaining ones, so each
            // unordered pair is checked once; SkipWhile drops the popped pair together with any
            // identical references directly after it.
            while(intersectedMembers?.Count > 1)
            {
                var firstIntersectedMember = intersectedMembers?.FirstOrDefault();
                intersectedMembers = intersectedMembers.SkipWhile(x => x == firstIntersectedMember).ToList();
                var polygon0 = firstIntersectedMember?.Polygon;
                var prmr0 = firstIntersectedMember?.Primordial;
                if (polygon0 is not null)
                {
                    // This region from the popped pair stays the subject for every comparison in
                    // the inner loop.
                    var region = new Region2D();
                    region.Add(polygon0.ToArray());
                    if (region is not null)
                    {
                        var clipper = new ClipperController( 5, 10e+6)
                        {
                            ClipFillType = ClipperLib.PolyFillType.pftNonZero,
                            SubjectFillType = ClipperLib.PolyFillType.pftNonZero
                        };
                        // A copy is walked so that popping entries here leaves the outer list
                        // intact.
                        var xxx = intersectedMembers.ToList();
                        while (xxx?.Count > 0)
                        {
                            var secondIntersectedMember = xxx?.FirstOrDefault();
                            xxx = xxx?.SkipWhile(x => x == secondIntersectedMember).ToList();
                            if (firstIntersectedMember != secondIntersectedMember)
                            {
                                // Two tendon entries are skipped unless the second tendon's id is
                                // in the first tendon's upMembers set; a tendon paired with a
                                // support or area is always compared.
                                if (prmr0 is Tendon2D tendon1 && secondIntersectedMember?.Primordial is Tendon2D tendon2 &&
                                    !(upMembers?.ContainsKey(tendon1.Id) == true && upMembers?[tendon1.Id]?.Contains(tendon2.Id) == true))
                                    continue;
                                polygon0 = secondIntersectedMember?.Polygon;
                                var prmr2 = secondIntersectedMember?.Primordial;
                                if (polygon0 is not null)
                                {
                                    var region2 = new Region2D();
                                    region2.Add(polygon0.ToArray());
                                    if (region2 is not null)
                                    {
                                        // The first region is overlaid with the second and the
                                        // resulting intersection paths are read back.
                                        clipper.AddOverlay(region, region2);
                                        var intersections = clipper.ExecutePath();
                                        if (intersections.Any())
                                        {
                                            var zeroArea = false;
                                            var characteristic = new Region2DCharacteristics();
                                            foreach (var intersection in intersections)
                                            {
                                                var characteristics = characteristic.GetCharacteristics(intersection.ToRegion2D());
                                                // Once any intersection piece has an area that
                                                // rounds to zero at six decimals, zeroArea stays
                                                // true; pieces of area 2.5 and 0.0000004 give true
                                                // at the second piece.
                                                zeroArea = !zeroArea ? Math.Round(characteristics.Area, 6) == 0 : zeroArea;
                                            }
                                            // Only the second object of the pair is flagged, and
                                            // an object already listed among the model's
                                            // DRModel2DValidationException error primordials is
                                            // left unchanged.
                                            if (zeroArea && prmr2 is not null && !model.GetErrorPrimordials<DRModel2DValidationException>().Contains(prmr2))
                                            {
                                                prmr2.AddIfNotExistsError<Nonconformity.Issues.IssuePartiallyLoadedAreasIntersection>();
                                            }
                                            clipper.Clear();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The result does not reflect any overlap found; issues are reported only through the
            // errors added to model objects.
            return true;
        }
    }
}
