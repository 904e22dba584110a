/*
 * Scans a 2D model's warping distributed point supports, partially loaded areas and post-tensioned
 * tendons, and attaches nonconformity issues to the model's checking object. Each element is
 * reduced to an id and looked up again in the connectivity. It is then checked for a contour and
 * for a PartiallyLoadedArea3D attribute with non-zero width. Before any issue is attached, the
 * elements already holding that issue are queried, so repeated runs never attach one issue twice
 * to the same element.
 */
using SyneLin.DRDesignDRModel2DClearSript;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    public static partial class DRModel2DHelper
    {
        /// <summary>
        /// Findings are reported only through attached issues; the method returns true both when
        /// there is nothing to check and after all checks.
        /// </summary>
        private static bool DRModel2DRelationships(IScriptExecutionContext PrideZaScriptExecutionContext, IDRModel2D model)
        {
            var distributedPointSupport2Ds = model.Connectivity.Supports.OfType<DistributedPointSupport2D>().Where(x => x.IsWarping).ToList();
            var partiallyLoadedArea2D = model.Connectivity.Members.OfType<PartiallyLoadedArea2D>().ToList();
            var postTendon2Ds = model.Connectivity.Tendons.OfType<PostTendon2D>().ToList();
            // The nested ifs return early only when all three collections are empty.
            if (distributedPointSupport2Ds == null || distributedPointSupport2Ds.Count() < 1)
                if (partiallyLoadedArea2D == null || partiallyLoadedArea2D.Count() < 1)
                    if (postTendon2Ds == null || postTendon2Ds.Count() < 1)
                        return true;
            IEnumerable<int> ids;
            // Support entries contribute their member's id, not their own id. For example, warping
            // supports on members 4 and 7 plus an area with id 9 yield the ids 4, 7 and 9.
            if (distributedPointSupport2Ds == null || distributedPointSupport2Ds.Count() < 1)
                ids = partiallyLoadedArea2D.Select(x => x.Id);
            else
                ids = distributedPointSupport2Ds.Select(x => x.Member.Id).Concat(partiallyLoadedArea2D.Select(x => x.Id));

            foreach (var id in ids)
            {
                CI.Geometry2D.IPolygon2D polygonSupport = null;
                ModelBase attachedModelElement = null;
                bool isSupport = true;
                // Only the first support on the member is taken. If it is not a
                // DistributedPointSupport2D, the cast gives null and the id is tried as a
                // partially loaded area member instead.
                var tmpSupport = model.Connectivity.Supports.FirstOrDefault(s => s.Member.Id == id) as DistributedPointSupport2D;

                if (tmpSupport != null)
                {
                    attachedModelElement = tmpSupport as ModelBase;
                    polygonSupport = tmpSupport.GetContour();
                    isSupport = true;
                }
                else
                {
                    var partially = model.Connectivity.Members.FirstOrDefault(p => p.Id == id) as PartiallyLoadedArea2D;
                    // Ids that match neither a distributed support nor a partially loaded area are
                    // skipped.
                    if (partially == null)
                        continue;
                    attachedModelElement = partially as ModelBase;
                    polygonSupport = partially.GetContour();
                    isSupport = false;
                }

                // A null contour means the area geometry was not built.
                // IssuePartiallyLoadedAreaNotCreated is attached and the size check is skipped for
                // this element.
                if (polygonSupport == null)
                {
                    if (attachedModelElement != null)
                        if (!model.Checking.GetAttachedModelElements(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaNotCreated.Key).Contains(attachedModelElement))
                            attachedModelElement.AttachIssue(model.Checking, typeof(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaNotCreated));

                    continue;
                }

                // Only elements whose PartiallyLoadedArea3D attribute has a non-zero width get a
                // size-difference issue. isSupport picks the support or the load variant.
                var partiallyAttribute = attachedModelElement.GetAttribute<PartiallyLoadedArea3D>();
                if (partiallyAttribute == null || partiallyAttribute.Width == 0)
                    continue;
                if (isSupport)
                {
                    if (attachedModelElement != null)
                        if (!model.Checking.GetAttachedModelElements(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceSupport.Key).Contains(attachedModelElement))
                            attachedModelElement.AttachIssue(model.Checking, typeof(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceSupport));
                }
                else
                {
                    if (attachedModelElement != null)
                        if (!model.Checking.GetAttachedModelElements(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceLoad.Key).Contains(attachedModelElement))
                            attachedModelElement.AttachIssue(model.Checking, typeof(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceLoad));
                }
            }



            // Each post-tensioned tendon whose attribute has non-zero width gets the support
            // size-difference issue when its first or last end has an anchorage.
            foreach (var id in postTendon2Ds.Select(x => x.Id))
            {
                ModelBase attachedModelElement = null;
                var tmpTendon = model.Connectivity.Tendons.FirstOrDefault(t => t.Id == id);
                var tmpPostTendon = tmpTendon as PostTendon2D;

                if (tmpPostTendon != null)
                {
                    attachedModelElement = tmpTendon as ModelBase;

                    // j = 0 checks the first end and j = 1 the last. When both ends are anchored,
                    // the second pass finds the issue already attached and adds nothing.
                    for (int j = 0; j < 2; j++)
                    {
                        if ((j == 0 ? tmpPostTendon.First.Anchorage : tmpPostTendon.Last.Anchorage) != null)
                        {
                            var partiallyAttribute = attachedModelElement.GetAttribute<PartiallyLoadedArea3D>();
                            if (partiallyAttribute != null && partiallyAttribute.Width != 0 && attachedModelElement != null)
                                if (!model.Checking.GetAttachedModelElements(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceSupport.Key).Contains(attachedModelElement))
                                    attachedModelElement.AttachIssue(model.Checking, typeof(SyneLin.DRDesign.Nonconformity.Issues.IssuePartiallyLoadedAreaSizeDifferenceSupport));
                        }
                    }
                }
            }
            // Tendons without an anchorage at either end, or without a qualifying attribute, leave
            // the checking object unchanged.
            return true;
        }
    }
}
