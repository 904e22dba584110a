/*
 * Upgrades stored cross-section data to newer layouts, with one static entry point per target
 * version. Each entry point branches on the section's GUID. For library shapes it builds a
 * definition with ConvertDataG().ToDefine(), converts the values with ConvertDataT(), has the
 * definition update one or more parameter positions, and stores the result with UpdateDataV91_2.
 * General steel and mixed sections instead read the GeneralCssWsData object at slot 0, recompute
 * each component's rotation from RotationXToMember and the section's TypeType, and write it back.
 * The welds upgrade works on css.OldData, filling it first when it is null.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using SyneLin.GcssModeler;
using SyneLin.OpenModel.CrossSection;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Lib.Pair;
using SyneLin.WsLibCssService.Lib.Rolled;
using SyneLin.WsService.Data;
using SyneLin.WsSettings;

namespace SyneLin.WsLibCssService.Lib
{
    public static class CssItemUpdate
    {
        /// <summary>
        /// Update cross-section data from 9.1
        /// </summary>
        public static void CrossSectionDataUpdateV91(CrossSectionData cssData)
        {
            // The checks below are separate if statements rather than an else-if chain, so every
            // block whose ID matches this GUID runs, and each one converts and stores the data on
            // its own.
            string cssDataGuid = cssData.GUID;
            if (cssDataGuid == SimpleRolled.ID)
            {
                LibItemData data = cssData.ConvertDataT();

                LibItemDefine def = cssData.ConvertDataG().ToDefine();
                // Position 4 is the parameter index passed to the definition for this shape; the
                // later blocks pass their own positions (8, 5, 5).
                bool ret = def.UpdateParamValue(data, 4);

                // Stores the updated values back on cssData so that later reads of the section see
                // them.
                cssData.UpdateDataV91_2(data);
            }
            if (cssDataGuid == RolledLPar.ID)
            {
                LibItemDefine def = cssData.ConvertDataG().ToDefine();
                LibItemData data = cssData.ConvertDataT();

                bool ret = def.UpdateParamValue(data, 8);
                cssData.UpdateDataV91_2(data);
            }
            if (cssDataGuid == TwoAngleCssItem.ID)
            {
                LibItemDefine def = cssData.ConvertDataG().ToDefine();
                LibItemData data = cssData.ConvertDataT();

                bool ret = def.UpdateParamValue(data, 5);
                cssData.UpdateDataV91_2(data);
            }
            if (cssDataGuid == PairCssItem.ID)
            {
                LibItemDefine def = cssData.ConvertDataG().ToDefine();
                LibItemData data = cssData.ConvertDataT();

                def.UpdateParamValue(data, 5);
                cssData.UpdateDataV91_2(data);
            }
            if (cssDataGuid == CssItem_GUID.GeneralSteel || cssDataGuid == CssItem_GUID.GeneralMixed)
            {
                LibItemData data = cssData.ConvertDataT();
                // Slot 0 of the item data holds the GeneralCssWsData object, and the same slot is
                // overwritten after the loop.
                var generalDataOld = data.ReadObject(0, typeof(GeneralCssWsData)) as GeneralCssWsData;
                var components = generalDataOld.Components;
                foreach (var kvp in components)
                {
                    var componentRow = kvp.Value;
                    // MemberRotation is derived from each component's RotationXToMember, adjusted
                    // by ConvertAngleWithCrossSectionType according to the section's TypeType.
                    componentRow.MemberRotation = CssItemDefinition.ConvertAngleWithCrossSectionType(componentRow.RotationXToMember, cssData.TypeType);
                }
                data.WriteObject(0, generalDataOld);
                cssData.UpdateDataV91_2(data);
            }
        }

        /// <summary>
        /// Unlike the 9.1 update, this is an else-if chain, so at most one branch runs per call,
        /// and a GUID that is not listed leaves the data untouched.
        /// </summary>
        public static void CrossSectionDataUpdateV22_1(CrossSectionData cssData)
        {
            var guid = cssData.GUID;
            if (guid == SimpleRolled.ID)
            {
                UpdateParam(cssData, 5);
            }
            else if (guid == RolledLPar.ID)
            {
                UpdateParam(cssData, 9);
            }
            else if (guid == RolledTI.ID)
            {
                UpdateParam(cssData, 5);
            }
            else if (guid == RolledUPar.ID)
            {
                UpdateParam(cssData, 10);
            }
            else if (guid == Welded.Tw.ID)
            {
                UpdateParam(cssData, 8);
            }
            else if (guid == TwoAngleCssItem.ID)
            {
                UpdateParam(cssData, 6);
            }
            else if (guid == PairCssItem.ID)
            {
                UpdateParam(cssData, 6);
            }
            else if (guid == Box.Delta.ID)
            {
                UpdateParam(cssData, 14);
            }
            else if (guid == Box.BoxTriangle.ID)
            {
                UpdateParam(cssData, 9);
            }
            else if (guid == Box.BoxWeb.ID)
            {
                UpdateParam(cssData, 12);
            }
            else if (guid == ColdFormed.CFC.ID)
            {
                UpdateParam(cssData, 8);
            }
            else if (guid == ColdFormed.CFCp.ID)
            {
                UpdateParam(cssData, 10);
            }
            else if (guid == ColdFormed.CFL.ID)
            {
                // Two positions are updated through two separate UpdateParam calls. Each call
                // converts, updates and stores before the next one begins, so position 8 is
                // applied after the result for position 7 has been stored.
                UpdateParam(cssData, 7);
                UpdateParam(cssData, 8);
            }
            else if (guid == ColdFormed.CFLgen.ID)
            {
                UpdateParam(cssData, 7);
                UpdateParam(cssData, 8);
            }
            else if (guid == ColdFormed.CFOmega.ID)
            {
                UpdateParam(cssData, 8);
            }
            else if (guid == ColdFormed.CFSigma.ID)
            {
                UpdateParam(cssData, 11);
            }
            else if (guid == ColdFormed.CFZ.ID)
            {
                UpdateParam(cssData, 7);
            }
            else if (guid == ColdFormed.CFZed.ID)
            {
                UpdateParam(cssData, 8);
            }
            else if (guid == ColdFormed.CFU.ID)
            {
                UpdateParam(cssData, 7);
            }
            else if (guid == CssItem_GUID.GeneralSteel || guid == CssItem_GUID.GeneralMixed)
            {
                LibItemData data = cssData.ConvertDataT();
                var generalDataOld = (GeneralCssWsData)data.ReadObject(0, typeof(GeneralCssWsData));
                var components = generalDataOld.Components;
                foreach (var kvp in components)
                {
                    var componentRow = kvp.Value;
                    // This is the same per-component recalculation as in the 9.1 path, but the
                    // result goes to ComponentRotation instead of MemberRotation.
                    componentRow.ComponentRotation = CssItemDefinition.ConvertAngleWithCrossSectionType(componentRow.RotationXToMember, cssData.TypeType);
                }
                data.WriteObject(0, generalDataOld);
                cssData.UpdateDataV91_2(data);
            }
        }

        public static void VersionUpdateTo32CssWeldsData(CrossSectionData css)
        {
            // OldData is filled from ConvertDataT only when it is null, so an OldData set by an
            // earlier step is kept and updated further.
            if (css.OldData == null)
            {
                css.OldData = css.ConvertDataT();
            }

            var guid = css.GUID;
            if (guid == CssItem_GUID.Iw)
            {
                // Every branch updates its positions in ascending order, for example 9 and then 10
                // here. No branch calls UpdateDataV91_2, so the results remain in css.OldData.
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 9);
                def.UpdateParamValue(css.OldData, 10);
            }
            else if (guid == CssItem_GUID.Iwn)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 12);
                def.UpdateParamValue(css.OldData, 13);
            }
            else if (guid == CssItem_GUID.Tw)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 12);
            }
            else if (guid == CssItem_GUID.BoxFl)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 13);
                def.UpdateParamValue(css.OldData, 14);
                def.UpdateParamValue(css.OldData, 15);
                def.UpdateParamValue(css.OldData, 16);
            }
            else if (guid == CssItem_GUID.BoxWeb)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 14);
                def.UpdateParamValue(css.OldData, 15);
                def.UpdateParamValue(css.OldData, 16);
                def.UpdateParamValue(css.OldData, 17);
            }
            else if (guid == CssItem_GUID.BoxDelta)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 16);
                def.UpdateParamValue(css.OldData, 17);
                def.UpdateParamValue(css.OldData, 18);
                def.UpdateParamValue(css.OldData, 19);
            }
            else if (guid == CssItem_GUID.BoxTriangle)
            {
                var def = css.ConvertDataG().ToDefine();
                def.UpdateParamValue(css.OldData, 11);
                def.UpdateParamValue(css.OldData, 12);
                def.UpdateParamValue(css.OldData, 13);
            }
        }

        /// <summary>
        /// Shared single-position step: it builds the definition, converts the values, updates
        /// position id and stores the result. Callers that need several positions call it once per
        /// position.
        /// </summary>
        private static void UpdateParam(CrossSectionData cssData, int id)
        {
            var css_def = cssData.ConvertDataG().ToDefine();
            var css_data = cssData.ConvertDataT();
            bool state = css_def.UpdateParamValue(css_data, id);
            cssData.UpdateDataV91_2(css_data);
        }
    }
}
