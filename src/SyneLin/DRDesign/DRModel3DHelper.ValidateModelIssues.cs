/*
 * Checks the model's distributed point supports, partially loaded areas and post-tensioned
 * tendons, and records problems in the context's collected issues. Support and area ids are merged
 * into one sequence, and each id is looked up again in the connectivity. A missing polygon gives a
 * "not created" issue. A 3D attribute whose K is near zero gives a size-difference issue of the
 * support or load kind. Tendons get the same K check for each end that has a model relation. Each
 * issue is added only if the object does not already hold one of that name.
 */
using System;
using System.Linq;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesign.NonconformityInterfaces;
using SyneLin.DRDesignDRModel2DClearSript;
namespace SyneLin.DRDesign
{
    public static partial class DRModel3DHelper
    {
        #region Methods

        /// <summary>
        /// Проверка корректности модели часть 3.
        /// </summary>
        /// <param name="model">Модель для проверки</param>
        private static bool ValidateModelIssues(IScriptExecutionContext ctx, IDRModel2D model)
        {
            #region .Инициализация
            var permanentSupports = model.Connectivity.Supports.OfType<DistributedPointSupport2D>().ToList();
            var partiallyAreas = model.Connectivity.Members.OfType<PartiallyLoadedArea2D>().ToList();
            var tendons = model.Connectivity.Tendons.OfType<PostTendon2D>().ToList();
            
            // Returns early only when all three filtered lists are empty.
            if ((permanentSupports == null || permanentSupports.Count < 1)
                && (partiallyAreas == null || partiallyAreas.Count < 1)
                 && (tendons == null || tendons.Count < 1))
                return true;

            var listIdOfAll = permanentSupports.Select(x => x.Id);
            // Support ids come first, then area ids; for example, supports {1, 2} and area {5}
            // give the order 1, 2, 5.
            if (permanentSupports == null || permanentSupports.Count < 1)
                listIdOfAll = partiallyAreas.Select(y => y.Id);
            else
                listIdOfAll = listIdOfAll.Concat(partiallyAreas.Select(y => y.Id));


            #endregion

            foreach (var item in listIdOfAll)
            {
                CI.Geometry2D.IPolygon2D polygon2DWithValue = null;
                ModelBase attributesModelBase = null;
                // Chooses the issue kind: true for a support, false for a load area.
                var isKEquaToC = true;

                // The support lookup runs first, so an id shared by a support and a member is
                // handled as a support.
                var distrSupport = model.Connectivity.Supports //опора
                                         .FirstOrDefault(spr => spr.Id == item) as DistributedPointSupport2D;
                if (distrSupport != null)
                {
                    attributesModelBase = distrSupport;
                    polygon2DWithValue = distrSupport.SupportPolygon;
                    isKEquaToC = true;
                }
                else
                {
                    var parAreaOnLoad = model.Connectivity.Members //нагрузка
                                                                   .FirstOrDefault(mp => mp.Id == item) as PartiallyLoadedArea2D;
                    // FirstOrDefault returns the first member with this id; if that member is not
                    // a partially loaded area, the id is skipped.
                    if (parAreaOnLoad == null)
                        continue;
                    attributesModelBase = parAreaOnLoad;
                    polygon2DWithValue = parAreaOnLoad.Contour;
                    isKEquaToC = false;
                }
                // Without a polygon there is nothing to measure, so a "not created" issue is
                // recorded for either kind and the K check is skipped.
                if (polygon2DWithValue == null)                
                {
                    if (attributesModelBase != null)
                        if (!ctx.CollectedIssues.Contains(attributesModelBase, nameof(IssuePartiallyLoadedAreaNotCreated)))
                        {
                            attributesModelBase.AddIssue(ctx.CollectedIssues, typeof(IssuePartiallyLoadedAreaNotCreated));
                        }
                    continue;
                }
                // K is compared with a tolerance of 1e-8 rather than exact zero, so tiny
                // floating-point residues also count as zero.
                var partiallyArea3D = attributesModelBase.GetAttribute<PartiallyLoadedArea3D>();
                if (partiallyArea3D != null)
                    if (Math.Abs(partiallyArea3D.K) < 0.00000001)
                    {
                        // The same zero-K condition maps to different issue types for supports and
                        // loads.
                        if (isKEquaToC) // для опор
                        {
                            if (attributesModelBase != null)
                                if (!ctx.CollectedIssues.Contains(attributesModelBase, nameof(IssuePartiallyLoadedAreaSizeDifferenceSupport)))
                            {
                                attributesModelBase.AddIssue(ctx.CollectedIssues, typeof(IssuePartiallyLoadedAreaSizeDifferenceSupport));
                            }
                        }
                        else //для нагрузок
                        {
                            if (attributesModelBase != null)
                                if (!ctx.CollectedIssues.Contains(attributesModelBase, nameof(IssuePartiallyLoadedAreaSizeDifferenceLoad)))
                            {
                                attributesModelBase.AddIssue(ctx.CollectedIssues, typeof(IssuePartiallyLoadedAreaSizeDifferenceLoad));
                            }
                        }
                    }
            }

            //Проверка занятой площади для напрягаемой арматуры: если K = 0, то формируется ошибка (Issue).

            foreach (var item in tendons
                                     .Select(x => x.Id))
            {
                ModelBase attributesModelBase = null;

                var curTendon = model.Connectivity.Tendons
                                              .FirstOrDefault(tndn => tndn.Id == item) as PostTendon2D;
                if (curTendon is null)
                    continue;

                attributesModelBase = curTendon as ModelBase;

                // Index 0 checks the First end and index 1 the Last end. Both passes read the same
                // tendon attribute, and the Contains guard keeps the issue to one.
                for (int i = 0; i < 2; i++) // проверяем оба конца тендона
                {
                    // An end with no model relation is skipped; if neither end has one, the tendon
                    // gets no issue.
                    if ((i == 0 ? model.GetModelRelation(curTendon.First) : model.GetModelRelation(curTendon.Last)) == null)
                        continue;

                    var partiallyArea3D = attributesModelBase.GetAttribute<PartiallyLoadedArea3D>();
                    if (partiallyArea3D != null)
                        if (Math.Abs(partiallyArea3D.K) < 0.00000001)
                        {
                            if (attributesModelBase != null)
                                if (!ctx.CollectedIssues.Contains(attributesModelBase, nameof(IssuePartiallyLoadedAreaSizeDifferenceSupport)))
                            {
                                // Tendons reuse the support issue type, not the load type.
                                attributesModelBase.AddIssue(ctx.CollectedIssues, typeof(IssuePartiallyLoadedAreaSizeDifferenceSupport));
                            }
                        }
                }
            }
            // The result is true on every path, so callers learn of problems only through
            // CollectedIssues.
            return true;
        }
        #endregion
    }
}
