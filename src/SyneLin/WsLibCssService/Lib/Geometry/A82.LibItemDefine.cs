/*
 * Describes a concrete I-beam cross-section with haunches and chamfers as a library item. It
 * declares editable parameters with defaults, builds a cross-section from stored values, copies
 * values back from an existing cross-section, and range-checks the inputs. The enum Param fixes
 * the slot numbers: dimensions sit in slots 1 to 9 and the material in slot 11.
 * UpdateCrossSection, GetCrossSection and Validate use those same numbers as literals, so any
 * change to the enum order must be repeated in all three.
 */
using System;
using System.Collections.Concurrent;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using CI.Geometry2D;
using System.Windows.Media;
using CI.Presentation2D;
using System.Windows.Controls;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.WsLib;
using SyneLin.WsBaseCore;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using GALVENO.StructModel.Libraries.Material;
using CI.ReinfSectPresenter.Theme;
using CI.ASReinfSectPresenter;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
    class BeamShapeIHaunchChamfer : CssItemBase, ICssItem
    {
        /// <summary>
        /// Passed to LibItemDefine in Define as the identity of this item type.
        /// </summary>
        public static Guid ID = CssItem_GUID.BeamShapeIHaunchChamfer;

        public BeamShapeIHaunchChamfer()
        {
        }

        /// <summary>
        /// Each value is one more than the previous one, so gGeom is 0, Bbf through Bwh are 1 to 9,
        /// gMater is 10 and Mater is 11. gGeom and gMater are headings added with AddInfo and hold
        /// no value.
        /// </summary>
        enum Param
        {
            gGeom = 0,
            Bbf = gGeom + 1,
            Hbf = Bbf + 1,
            Hbfh = Hbf + 1,
            Bw = Hbfh + 1,
            H = Bw + 1,
            Htfh = H + 1,
            Htf = Htfh + 1,
            Btf = Htf + 1,
            Bwh = Btf + 1,
            gMater = Bwh + 1,
            Mater = gMater + 1,
        }

        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            var res = new LibItemDefine(ID, Title, "");

            #region Geometry

            res.AddInfo((int)Param.gGeom, "Geometry", "");

            // With PreferredRounding.None the default is the literal shown, for example 0.25 for
            // Bbf. Otherwise it is a multiple of IN, for example IN*10.
            res.AddDimensionMm((int)Param.Bbf, "Bbf", "", preferredRounding == PreferredRounding.None ? 0.25 : IN*10d);
            res.AddDimensionMm((int)Param.Hbf, "Hbf", "", preferredRounding == PreferredRounding.None ? 0.18 : IN*7d);
            res.AddDimensionMm((int)Param.Hbfh, "Hbfh", "", preferredRounding == PreferredRounding.None ? 0.03 : IN*1.0);

            res.AddDimensionMm((int)Param.Bw, "Bw", "", preferredRounding == PreferredRounding.None ? 0.16 : IN*6.0);
            res.AddDimensionMm((int)Param.H, "H", "", preferredRounding == PreferredRounding.None ? 0.8 : IN*31d);
            res.AddDimensionMm((int)Param.Htfh, "Htfh", "", preferredRounding == PreferredRounding.None ? 0.03 : IN*1.0);
            res.AddDimensionMm((int)Param.Htf, "Htf", "", preferredRounding == PreferredRounding.None ? 0.18 : IN*7.0);
            res.AddDimensionMm((int)Param.Btf, "Btf", "", preferredRounding == PreferredRounding.None ? 0.45 : IN*18.0);
            res.AddDimensionMm((int)Param.Bwh, "Bwh", "", preferredRounding == PreferredRounding.None ? 0.03 : IN*1.0);
            #endregion
            #region Materials

            res.AddInfo((int)Param.gMater, "Material", "");
            // The material slot starts with a data object whose type is set to concrete.
            MaterialMprlData materialData = new MaterialMprlData();
            materialData.MaterialType = MaterialType.Concrete;
            res.AddObject<MaterialMprlData>((int)Param.Mater, "Mat_No", "", materialData, true);

            #endregion
            return res;

        }

        /// <summary>
        /// The first component's shape must be CI.Geometry2D.BeamShapeIHaunchChamfer. If it is
        /// another type, the as cast yields null and reading ss.Bbf throws. Its nine dimensions are
        /// written into slots 1 to 9 in enum order.
        /// </summary>
        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId, IMaterialContainerConversionTable convTable)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);

            CI.Geometry2D.BeamShapeIHaunchChamfer ss = iCrossSection.Components.Items[0].Shape as CI.Geometry2D.BeamShapeIHaunchChamfer;
            data.WriteObject(1, ss.Bbf);
            data.WriteObject(2, ss.Hbf);
            data.WriteObject(3, ss.Hbfh);
            data.WriteObject(4, ss.Bw);
            data.WriteObject(5, ss.H);
            data.WriteObject(6, ss.Htfh);
            data.WriteObject(7, ss.Htf);
            data.WriteObject(8, ss.Btf);
            data.WriteObject(9, ss.Bwh);

            WriteCssName(data);

            // The name is generated after WriteCssName, so it reflects the dimensions just
            // written.
            string newName = GetCssName(data);
            // If the section already has the generated name, only the name is refreshed. Otherwise
            // the name stored in the database is kept in slot -1, but only when it differs from
            // the new name.
            if (iCrossSection.Name == newName)
            {
                UpdateCssName(data, newName);
            }
            else
            {
                String oldName = CrossSectionShapeNameInDB(iCrossSection);
                if (newName != oldName)
                {
                    StringParam objsp = new StringParam();
                    objsp.Value = oldName;
                    data.WriteObject<StringParam>(-1, objsp);
                }

                UpdateCssName(data, newName);
            }

            // Slot 11 is Param.Mater. The material id is written together with the first
            // component's material id.
            WriteMaterial(11, data, materialId, iCrossSection.Components.Items[0].Material.Id);
        }

        #region Geometry

        /// <summary>
        /// Reads the material from slot 11, with concrete as the type, and the nine dimensions from
        /// slots 1 to 9. It passes them to the factory in the same order to build a
        /// single-component section.
        /// </summary>
        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            IMaterial mat = GetMaterial(data, convTable, 11, MaterialType.Concrete);

            double rBbf = data.ReadDimensionMm(1);
            double rHbf = data.ReadDimensionMm(2);
            double rHbfh = data.ReadDimensionMm(3);
            double rBw = data.ReadDimensionMm(4);
            double rH = data.ReadDimensionMm(5);
            double rHtfh = data.ReadDimensionMm(6);
            double rHtf = data.ReadDimensionMm(7);
            double rBtf = data.ReadDimensionMm(8);
            double rBwh = data.ReadDimensionMm(9);

            var css = cssFactory.CreateCrossSectionSingle(rBbf, rHbf, rHbfh, rBw, rH, rHtfh, rHtf, rBtf, rBwh, mat, id);

            // Set after creation so the section is tagged with this shape type.
            css.TypeCrossSection = CrossSectionType.BeamShapeIHaunchChamfer;

            SetCrossSectionMaterial(data, css, mat.Id);

            return css;
        }

        #endregion

        #region Validate

        /// <summary>
        /// Base validation runs first and writes into the same result, before the dimension checks.
        /// </summary>
        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult res = new ValidateResult();
            base.Validate(data, ref res);

            double rBbf = data.ReadDimensionMm(1);
            double rHbf = data.ReadDimensionMm(2);
            double rHbfh = data.ReadDimensionMm(3);
            double rBw = data.ReadDimensionMm(4);
            double rH = data.ReadDimensionMm(5);
            double rHtfh = data.ReadDimensionMm(6);
            double rHtf = data.ReadDimensionMm(7);
            double rBtf = data.ReadDimensionMm(8);
            double rBwh = data.ReadDimensionMm(9);

            // The name is refreshed before the range checks, so it changes even when validation
            // fails.
            UpdateCssName(data, GetCssName(data));

            String resultBuilder = "";
            // Because of &&, checking stops at the first call that returns false. Hbfh accepts 0
            // as its lower bound, while every other dimension needs at least 0.01. The empty body
            // means only resultBuilder decides the outcome.
            if (HelpValidator.CheckRange(this, rBbf, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rHbf, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rHbfh, ref resultBuilder, 0d, 30d) &&
               HelpValidator.CheckRange(this, rBw, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rH, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rHtfh, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rHtf, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rBtf, ref resultBuilder, 0.01d, 30d) &&
               HelpValidator.CheckRange(this, rBwh, ref resultBuilder, 0.01d, 30d))
            {
            }

            // The result is valid only when no message was collected, and Data is attached only in
            // that case.
            if (String.IsNullOrEmpty(resultBuilder))
            {
                res.IsValid = true;
                res.Data = data;
            }
            else
            {
                res.IsValid = false;
                res.Message = resultBuilder;
            }
            return res;
        }
        #endregion

        public System.Windows.Media.Imaging.BitmapImage HelpPicture()
        {
            // The help image is loaded from an absolute path in the libraries icon folder.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(PathUtility.ResourcesPath.GetLibrariesIconPath("Help_IShape_I_haunch_Chamfer.png"), UriKind.Absolute));
        }
    }
}
