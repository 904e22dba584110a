/*
 * Describes a general I-shaped beam cross-section with separate top and bottom flanges as a
 * library item of numbered data slots. Slot 0 marks the geometry group, slots 1–8 hold the
 * dimensions, slot 9 a thumbnail mark and slot 10 the material. Define lays the slots out with
 * default values. GetCrossSection reads slots 1–8 to build a section through the factory, and
 * UpdateCrossSection writes a section's dimensions back into the same slots. Validate checks those
 * eight dimensions, so the slot numbers must stay aligned across all four methods.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Lib.Message;
using SyneLin.WsLibCssService.Properties;
using SyneLin.WsMaterialSolutionClientLibrary;
using System;
using System.Windows.Media.Imaging;


namespace SyneLin.WsLibCssService.Lib.Geometry
{
    class IShapeBase : CssItemBase, ICssItem
    {
        public static Guid ID = CssItem_GUID.BeamShapeIgen;

        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            // Builds the empty parameter layout. Each AddObject call names its slot index
            // explicitly, so the order of the calls does not change which slot a value lands in.
            LibItemDefine result = new LibItemDefine(this, PrideZa.Resources.General.General001.Id<string>(), "");
            result.AddObject<MarkDefine>(0, PrideZa.Resources.General.General002.Id<string>(), "");
            // Defaults depend on the rounding preference. When preferredRounding is zero, the
            // literal values are used; for example, slot 1 gets 0.45. Otherwise, slot 1 gets 18 *
            // IN.
            result.AddObject<NumDefine>(1, "", PrideZa.Resources.Library.TabGenerator.Param002.Id<string>(), (preferredRounding == 0) ? 0.45 : (18 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(2, "", PrideZa.Resources.Library.TabGenerator.Param003.Id<string>(), (preferredRounding == 0) ? 0.45 : (18 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(3, "", PrideZa.Resources.Library.TabGenerator.Param004.Id<string>(), (preferredRounding == 0) ? 0.8 : (32 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(4, "", PrideZa.Resources.Library.TabGenerator.Param005.Id<string>(), (preferredRounding == 0) ? 0.18 : (7 * IN), TypeUnit.Length);
            // Slots are added in the order 7, 5, 8, 6 rather than numerically, but the indices
            // still match the reads in GetCrossSection and Validate.
            result.AddObject<NumDefine>(7, "", PrideZa.Resources.Library.TabGenerator.Param008.Id<string>(), (preferredRounding == 0) ? 0.03 : (1 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(5, "", PrideZa.Resources.Library.TabGenerator.Param006.Id<string>(), (preferredRounding == 0) ? 0.18 : (7 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(8, "", PrideZa.Resources.Library.TabGenerator.Param009.Id<string>(), (preferredRounding == 0) ? 0.03 : (1 * IN), TypeUnit.Length);
            result.AddObject<NumDefine>(6, "", PrideZa.Resources.Library.TabGenerator.Param007.Id<string>(), (preferredRounding == 0) ? 0.16 : (7 * IN), TypeUnit.Length);
            result.AddObject<MarkDefine>(9, PrideZa.Resources.Library.TabBooksIO.ThumbnailColumn.Id<string>(), "");
            // The material slot starts as a steel material, matching the MaterialType.Steel
            // default passed to CreateMaterial in GetCrossSection.
            MaterialMprlData materialData = new MaterialMprlData();
            materialData.MaterialType = SyneLin.WsLibCssService.MaterialType.Steel;
            result.AddObject<MaterialMprlData>(10, PrideZa.Resources.Library.TabBooksIO.ColMaterial.Id<string>(), "", materialData);
            return result;
        }

        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            // The base update runs first, so the dimension writes below override anything it may
            // have put in those slots.
            base.UpdateCrossSection(data, iCrossSection, materialId);
            // Only the first part of the section is read, and its dimensions are taken as the
            // whole shape.
            ShapeIBase shapeIBase = (iCrossSection.Parts[0].Translate as ShapeIBase);
            data.WriteObject<NumData>(1, shapeIBase.TopWidth);
            data.WriteObject<NumData>(2, shapeIBase.BottomWidth);
            data.WriteObject<NumData>(3, shapeIBase.Depth);
            data.WriteObject<NumData>(4, shapeIBase.TopFlangeThickness);
            data.WriteObject<NumData>(5, shapeIBase.BottomFlangeThickness);
            data.WriteObject<NumData>(6, shapeIBase.WebThickness);
            data.WriteObject<NumData>(7, shapeIBase.TopFilletRadius);
            data.WriteObject<NumData>(8, shapeIBase.BottomFilletRadius);
            base.WriteLibgraphic(data);
            // In both branches, data.Name ends up with the value it had on entry. The else branch
            // additionally stores the section's own name in slot -1 when it differs from that
            // value.
            string stext = data.Name;
            if (SpecialCharsAdmin.Contains(iCrossSection.Description, stext))
            {
                data.Name = stext;
            }
            else
            {
                string sectionName = iCrossSection.Name;
                if (stext != sectionName)
                {
                    StringParam stringParam = new StringParam();
                    stringParam.Text = sectionName;
                    data.WriteObject(-1, stringParam);
                }
                data.Name = stext;
            }
            // The material goes to slot 10, taken from the first part, the same part the
            // dimensions came from.
            WriteMaterial(10, data, materialId, iCrossSection.Parts[0].Material);
        }

        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            // The material is created from slot 10 before the geometry, because the factory call
            // needs it.
            IMaterial mat = CreateMaterial(data, convTable, 10, MaterialType.Steel);
            double btw = data.ReadObject<NumData>(1).Value;
            double bbw = data.ReadObject<NumData>(2).Value;
            double h = data.ReadObject<NumData>(3).Value;
            double tft = data.ReadObject<NumData>(4).Value;
            double tfb = data.ReadObject<NumData>(5).Value;
            double tw = data.ReadObject<NumData>(6).Value;
            double tfh = data.ReadObject<NumData>(7).Value;
            double bfh = data.ReadObject<NumData>(8).Value;
            // The factory receives the values in the order top width, bottom width, depth, the two
            // flange thicknesses, web thickness, then slots 7 and 8. This order differs from the
            // slot numbering, where the web thickness sits in slot 6 after the flanges.
            ICrossSection crossSection = cssFactory.CreateIShapeIGeneral(btw, bbw, h, tft, tfb, tw, tfh, bfh, mat, id);
            // The graphic model is refreshed with the material's name after the section exists.
            UpdateGraphicModel(data, crossSection, mat.Name);
            return crossSection;
        }

        public BitmapImage HelpPicture()
        {
            // A new image is created on each call from an absolute pack URI that points into the
            // BaseCore assembly's resources.
            return new BitmapImage(new Uri("pack://application:,,,/BaseCore;component/Images/IShape_b.png", UriKind.Absolute));
        }

        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult result = ValidateResult.Create();
            base.ValidateFile(data, ref result);
            double btw = data.ReadObject<NumData>(1).Value;
            double bbw = data.ReadObject<NumData>(2).Value;
            double h = data.ReadObject<NumData>(3).Value;
            double tft = data.ReadObject<NumData>(4).Value;
            double tfb = data.ReadObject<NumData>(5).Value;
            double tw = data.ReadObject<NumData>(6).Value;
            double tfh = data.ReadObject<NumData>(7).Value;
            double bfh = data.ReadObject<NumData>(8).Value;
            data.Name = string.Format("", PrideZa.Resources.General.General001.Id<string>(), h / myUnitLength, btw / myUnitLength, bbw / myUnitLength);
            string errParam = "";
            // Because && short-circuits, checking stops at the first CheckField that returns
            // false. For example, if bbw fails, h and the later fields are never checked, and
            // errParam holds only what the checks up to bbw wrote.
            if (base.CheckField(btw, ref errParam) && base.CheckField(bbw, ref errParam) && base.CheckField(h, ref errParam) && base.CheckField(tft, ref errParam) && base.CheckField(tfb, ref errParam) && base.CheckField(tw, ref errParam) && base.CheckField(tfh, ref errParam))
            {
                base.CheckField(bfh, ref errParam);
            }
            // Any text left in errParam marks the item invalid and returns early, so
            // DeleteIncorrectFile runs only on success.
            if (errParam != "")
            {
                result.IsValid = false;
                result.ErrMsg = errParam;
                return result;
            }
            result.IsValid = true;
            result.DeleteIncorrectFile(data);
            return result;
        }

        /// <summary>
        /// The enum members' values run from 0 (gGeom) to 10 (Mater), the same numbering as the
        /// data slots.
        /// </summary>
        private enum Param
        {
            gGeom,
            TopWidth,
            BottomWidth,
            Height,
            TopFlangeThickness,
            BottomFlangeThickness,
            WebThickness,
            TopFlangeHeight,
            BottomFlangeHeight,
            gMater,
            Mater
        }
    }
}
