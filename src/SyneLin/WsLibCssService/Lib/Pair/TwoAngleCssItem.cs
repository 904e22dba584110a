/*
 * Converts between a library item for two angle profiles joined side by side and a pair
 * cross-section. Define lays out the editable slots. GetCrossSection builds a cross-section from
 * the stored slots through the factory. UpdateCrossSection writes an existing pair back into the
 * same slots, so both directions must agree on slot numbers: slot 0 holds the geometry object and
 * slot 1 the material. Validate checks the stored gap and copies the data into the result.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.AppLib;
using System;
using System.Windows;
using CrossSection2Lt = GALVENO.StructModel.Libraries.CrossSection.CrossSection2Lt;
using IMaterial = GALVENO.StructModel.Libraries.Material.IMaterial;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using PairCrossSection = GALVENO.StructModel.Libraries.CrossSection.PairCrossSection;
using TypeUnit = SyneLin.Common.TypeUnit;

namespace SyneLin.WsLibCssService.Lib.Pair
{
    // Souvislé spojení dvou profilů mezi sebou
    internal class TwoAngleCssItem : CssItemBase, ICssItem
    {
        /// <summary>
        /// Slot numbers in the item data. Shape and Mater equal the literal slots 0 and 1 used for
        /// the geometry and material objects, and the two groups take 2 and 3.
        /// </summary>
        public enum Param
        {
            Mater = 1,
            gGeom = 2,
            Shape = 0,
            gMater = 3,
            Distance = 4, // vzdálenost
            ShortLegUp = 5,
            MirrorY = 6
        }

        /// <summary>
        /// Identifier of this item type, taken from the shared item GUID table.
        /// </summary>
        public static Guid ID = CssItem_GUID._2Lt;

        public TwoAngleCssItem()
        {
        }

        LibItemDefine ICssItem.Define(CI.ApplicationSettings.PreDesign.PreferredRounding preferredRounding)
        {
            LibItemDefine define = Define(Lib._2Lt, "");

            define.AddGroup((int)Param.gGeom, StringProvider.gGeom, "");
            define.AddObject<CssMprlData>(0, StringProvider.Geometry, StringProvider.workWith2L, new CssMprlData(""), true);
            define.AddBoolean((int)Param.ShortLegUp, StringProvider.ShortLegUp, StringProvider.ShortLeg_up, false);
            define.AddBoolean((int)Param.MirrorY, StringProvider.MirrorY, StringProvider.MirrorY_des, false);
            // The gap defaults to 0.01 in length units, and Validate rejects negative values.
            define.AddDouble((int)Param.Distance, StringProvider.wDistance, StringProvider.wDistance, 0.01, TypeUnit.Length);
            define.AddGroup((int)Param.gMater, StringProvider.gMater, "");

            // The material slot starts as a steel material.
            var materialData = new MaterialMprlData();
            materialData.MaterialType = MaterialType.Steel;
            define.AddObject<MaterialMprlData>(1, StringProvider.wMatPlate, StringProvider.wMatPlate_des, materialData, true);

            return define;
        }

        /// <summary>
        /// Pairs from this item are added without the default orientation.
        /// </summary>
        protected override CssAddData GetAddData(LibItemData data) => new CssAddData
        {
            defaultOrientation = false,
        };

        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            // The base class writes its common data first, and the pair-specific slots follow.
            base.UpdateCrossSection(data, iCrossSection, materialId);

            var mprl = data.ReadObject<CssMprlData>(0);

            // The cast requires a CrossSection2Lt; any other cross-section type throws
            // InvalidCastException here.
            CrossSection2Lt pair = (CrossSection2Lt)iCrossSection;

            string nameLt2 = pair.ProfileName;
            // The description becomes the profile name in both branches. Only the non-angle branch
            // may also store the pair's own name.
            if (CssFactory.IsAngle2L(iCrossSection.TypeName, nameLt2))
            {
                data.Description = nameLt2;
            }
            else
            {
                string pairName = iCrossSection.Name;

                // The pair name goes into slot -1 only when it differs from the profile name, so a
                // matching name adds no slot.
                if (!string.Equals(nameLt2, pairName))
                {
                    var nameParam = new StringParam();
                    nameParam.Set(pairName);
                    data.WriteObject(-1, nameParam);
                }
                data.Description = nameLt2;
            }

            // Geometry is filled from the left profile alone before the object is written back to
            // slot 0.
            AllHeader.UpdateCrossSectionGeometry(this, mprl, pair.m_pLeft);

            data.WriteObject(0, mprl);

            data.WriteDouble((int)Param.Distance, pair.DistaceBetweenProfiles);
            data.WriteBoolean((int)Param.ShortLegUp, pair.ShortLegUp);
            data.WriteBoolean((int)Param.MirrorY, pair.MirrorY);

            // The literal 1 here is the same slot that GetCrossSection reads as Param.Mater.
            AllMaterial.WriteMaterial(this, 1, data, materialId, pair.Material);
        }

        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            // Material is read from slot 1, with steel passed as the material type.
            IMaterial mat = AllMaterial.ReadMaterial(this, data, convTable, (int)Param.Mater, MaterialType.Steel);

            var distanceBetweenLegs = data.ReadDouble((int)Param.Distance);
            var mprl = data.ReadObject<CssMprlData>(0);
            var shortLegUp = data.ReadBoolean((int)Param.ShortLegUp);
            var mirrorY = data.ReadBoolean((int)Param.MirrorY);

            ICrossSection crossSec;

            var faceMprl = mprl.FaceMprl;
            // An empty face id together with stored angle dimensions selects the dimension path.
            // Elements 1 and 0 are passed in swapped order, ahead of 2, 3 and 4.
            if (faceMprl.Equals(Guid.Empty) && mprl.LibraryAngle != null)
            {
                var libAngle = mprl.LibraryAngle;

                crossSec = cssFactory.GetPair2Lt(mat, libAngle[1], libAngle[0], libAngle[2], libAngle[3], libAngle[4], distanceBetweenLegs, shortLegUp, mirrorY, id);
                AllHeader.UpdateCrossSectionGeometry(this, data, crossSec, mat.Name);

                // When a shape is stored, its dimensions are applied to both halves, and the
                // library rotation is applied after them.
                if (mprl.Shape != null)
                {
                    var pairCs = crossSec as PairCrossSection;
                    AllHeader.UpdateCrossSectionDimension(this, mprl, pairCs.m_pLeft);
                    AllHeader.UpdateCrossSectionDimension(this, mprl, pairCs.m_pRight);
                    AllHeader.UpdateLibrarySectionRotation(pairCs);
                }
            }
            else
            {
                // Otherwise the pair is looked up by name and face id.
                crossSec = cssFactory.GetPair2Lt(mat, mprl.Name, distanceBetweenLegs, shortLegUp, mirrorY, faceMprl, id);

                AllHeader.UpdateCrossSectionGeometry(this, data, crossSec, mat.Name);

                // An empty component list means the lookup produced no geometry. The pair is then
                // rebuilt from the stored angle dimensions if there are any; otherwise the empty
                // result is kept and shape dimensions are applied to it.
                if (crossSec.Components.Items.Count == 0)
                {
                    if (mprl.LibraryAngle != null)
                    {
                        var libAngle = mprl.LibraryAngle;
                        crossSec = cssFactory.GetPair2Lt(mat, libAngle[1], libAngle[0], libAngle[2], libAngle[3], libAngle[4], distanceBetweenLegs, shortLegUp, mirrorY, id);
                    }
                    if (mprl.Shape != null)
                    {
                        var pairCs = crossSec as PairCrossSection;
                        AllHeader.UpdateCrossSectionDimension(this, mprl, pairCs.m_pLeft);
                        AllHeader.UpdateCrossSectionDimension(this, mprl, pairCs.m_pRight);
                        AllHeader.UpdateLibrarySectionRotation(pairCs);
                    }
                }
            }
            return crossSec;
        }

        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult result = new ValidateResult();
            // Base validation fills the result first, but IsValid is set again below from the
            // distance check alone.
            Validate(data, ref result);

            var mprl = data.ReadObject<CssMprlData>(0);
            var distance = data.ReadDouble((int)Param.Distance);
            data.Description = StringProvider.idDescription + mprl.Name;

            string message = "";
            // Only a negative gap fails: 0 passes, while -0.001 sets the message and makes the
            // result invalid.
            if (distance < 0)
                message = StringProvider.DistanceBetweenTheLegs_cannot_be_negative;

            if (!string.Equals(message, ""))
            {
                result.IsValid = false;
                result.Message = message;
            }
            else
            {
                result.IsValid = true;
                // Valid data is copied into the result for the caller.
                DefineItem.WriteData(result, data);
            }
            return result;
        }

        protected override bool TestCssDimension(double value, ref string message)
        {
            // A small tolerance applies: -1e-12 counts as zero and passes, while -1e-9 fails. The
            // message names 0 in the length unit.
            if (value <= -1e-10)
            {
                message = string.Format(StringProvider.zeroOrPositiveValue, 0d, myUnitLength);
                return false;
            }
            return true;
        }

        public System.Windows.Media.Imaging.BitmapImage HelpPicture()
        {
            // No help picture is supplied, so callers get null.
            return null;
        }
    }
}
