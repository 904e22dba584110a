/*
 * Builds section regions from each reinforced section region group of a design member. Groups
 * without a section shape wrapper are skipped. Each remaining group gets a section built at the
 * midpoint of its span and tagged with a member type derived from the member's 1D type. The
 * regions from each section are appended in group order.
 */
using CI.BasicTypes.Geometry;
using CI.Geometry2D.Polyline;
using CI.Geometry3D;
using CI.Reinforcement.Units;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.StructuralElements.ReinforcedSection.Reinforcement;
using CI.StructuralModel.Structure;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Structure;
using CI.StructuralElementsOperations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        public static IList<ReinforcedSectionRegion> ConvertReinforcedGroupIntoReinforcedRegion(IReinforcedDesignMember rdm, IList<ReinforcedSectionRegionGroup> groupLst, DesignMemberWrapper dmw, Member1DType member1DType)
        {
            double unitResult = ResultFocusOnType(dmw);
            List<ReinforcedSectionRegion> refionList = new List<ReinforcedSectionRegion>(groupLst.Count);

            for (int i = 0; i < groupLst.Count; i++)
            {
                var g = groupLst[i];
                var sectionShapeWrapper = g.SectionShapeWrapper;
                if (sectionShapeWrapper == null) continue;

                // When ByAmplitude is set, Start and End are used as they are; otherwise both are
                // divided by unitResult, so a Start of 2 with unitResult 4 gives 0.5.
                double e1 = g.ByAmplitude ? g.Start : g.Start / unitResult;
                double e2 = g.ByAmplitude ? g.End : g.End / unitResult;
                // The section is evaluated at the span midpoint, so e1 0.5 and e2 1.5 give 1.
                var s = (e1 + e2) / 2;
                var sr = DesignMemberPrecision.ConvertSectionShapeWrapper(rdm, true, g, sectionShapeWrapper.SectionShape, sectionShapeWrapper.SectionShape, dmw, s, e1, e2, null);

                MemberType memberType = Operations.MemberType_Approximation(member1DType);
                sr.SetMemberType(memberType);

                // The raw Start and End are passed here with the ByAmplitude flag, not the
                // converted e1 and e2.
                refionList.AddRange(Reinforcement3DOperations.ReinforcementRegionsFromSectionShape(g.ByAmplitude, g.Start, g.End, sr));
            }

            // The list is empty when groupLst is empty or no group has a wrapper.
            return refionList;
        }
    }
}
