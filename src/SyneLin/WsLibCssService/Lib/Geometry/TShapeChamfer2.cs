/*
 * Describes a T cross-section with a flange height and two web chamfers as an editable library
 * item. Define declares seven length parameters with metric or inch defaults, plus a material
 * slot. Validate checks those sizes and builds the display name. GetCrossSection reads the stored
 * values and asks the factory for the cross-section, while UpdateCrossSection copies an existing
 * cross-section's geometry back into the item data. All members address parameters through the
 * integer values of the private Param enum, so those values act as storage keys shared by every
 * method.
 */
using CI.ApplicationSettings.PreDesign;
using System;
using System.Windows.Media.Imaging;
using CI.Basic.VisualObjects.SceneObjList;
using CI.Geometry2D;
using CI.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Resources;
using static SyneLin.Common.Utilities;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
    /// <summary>
    /// Shape of t-chamfered cross-section
    /// </summary>
    internal class TShapeChamfer2 : CssItemBase, ICssItem
    {
        /// <summary>
        /// Enum values double as parameter keys, from gGeom = 0 through H = 1 and WebChamferTwo = 7
        /// to gMater = 8 and Mater = 9. Reordering members changes the keys stored in LibItemData
        /// and breaks the literal 9 in UpdateCrossSection.
        /// </summary>
        private enum Param
        {
            gGeom = 0, H, W, WebThickness, FlangeThickness, FlangeHeight, WebChamferOne, WebChamferTwo, gMater, Mater
        }
        public TShapeChamfer2() { }

        public static Guid ID = CssItem_GUID.BeamShapeTChamf2;

        #region ICssItem Members
        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            LibItemDefine def = Define(CssItemNames.BeamShapeTChamf2, "");

            def.AddCategory((int)Param.gGeom, GeomTypeResource.LibPar_Geom, "");
            // Each length default depends on the rounding setting: metric values are plain
            // numbers, otherwise they are whole multiples of IN, e.g. H defaults to 0.6 metric or
            // 25 * IN.
            def.AddReal((int)Param.H, "", GeomTypeResource.LibPar_H, preferredRounding == PreferredRounding.Metric ? 0.6 : 25 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.W, "", GeomTypeResource.LibPar_W, preferredRounding == PreferredRounding.Metric ? 0.45 : 22 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.FlangeThickness, "", GeomTypeResource.H_f, preferredRounding == PreferredRounding.Metric ? 0.16 : 6 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.FlangeHeight, "", GeomTypeResource.H_fh, preferredRounding == PreferredRounding.Metric ? 0.03 : 1 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.WebThickness, "", GeomTypeResource.W_w, preferredRounding == PreferredRounding.Metric ? 0.2 : 8 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.WebChamferOne, "", GeomTypeResource.W_w1, preferredRounding == PreferredRounding.Metric ? 0.05 : 2 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.WebChamferTwo, "", GeomTypeResource.W_w1, preferredRounding == PreferredRounding.Metric ? 0.05 : 2 * IN, Common.TypeUnit.LENGTH);
            def.AddCategory((int)Param.gMater, CssResource.Material, "");
            // The default material is set to type C before it is registered, matching the
            // MaterialType.C requested when GetCrossSection resolves the material.
            MaterialMprlData material = GetMaterial();
            material.MaterialType = MaterialType.C;
            def.AddObject<MaterialMprlData>((int)Param.Mater, CssResource.Material, "", material, true, Common.TypeUnit.NO, null);
            return def;
        }

        /// <summary>
        /// Update of a non-user cross section to a user cross section
        /// </summary>
        /// <param name="data">data for UI</param>
        /// <param name="iCrossSection"> ICrossSection for data replacement</param>
        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);
            // Expects the first component's geometry to be a ShapeTChamfer2; any other type makes
            // the as-cast yield null and the first WriteReal throw a NullReferenceException.
            ShapeTChamfer2 shape = iCrossSection.Components.Items[0].Geometry as ShapeTChamfer2;

            data.WriteReal((int)Param.H, shape.H);
            data.WriteReal((int)Param.W, shape.W);
            data.WriteReal((int)Param.WebThickness, shape.Bw);
            data.WriteReal((int)Param.FlangeThickness, shape.Hf);
            data.WriteReal((int)Param.WebChamferOne, shape.Bwh1);
            data.WriteReal((int)Param.WebChamferTwo, shape.Bwh2);
            data.WriteReal((int)Param.FlangeHeight, shape.Hfh);

            Validate(data);
            string name = data.Name;
            if (iCrossSection.Name == name)
            {
                data.Name = name;
            }
            else
            {
                string description = iCrossSection.Description;
                // When the cross-section's description differs from the item name, the description
                // is stored under key -1 as a StringParam.
                if (name != description)
                {
                    data.WriteObject(-1, new StringParam() { Value = description });
                }
                data.Name = name;
            }

            // 9 is the integer value of Param.Mater, the slot that receives the section's
            // material.
            base.SetMaterialFromSectionMaterial(9, data, materialId, iCrossSection.Components.Items[0].Material);
        }

        /// <summary>
        /// Conversion of the library item to a cross-section
        /// </summary>
        /// <param name="data">data for UI</param>
        /// <param name="cssFactory">interface for creating cross-sections</param>
        /// <param name="convTable">inverse material identifier</param>
        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {

            // The material is resolved first so that its Id can be passed to SetCssItemFromData
            // after the factory call.
            IMaterial material = GetMaterialFromLibrary(data, convTable, (int)Param.Mater, MaterialType.C);
            double H = data.ReadReal((int)Param.H);
            double W = data.ReadReal((int)Param.W);
            double hf = data.ReadReal((int)Param.FlangeThickness);
            double bw = data.ReadReal((int)Param.WebThickness);
            double hfh = data.ReadReal((int)Param.FlangeHeight);
            double bwh1 = data.ReadReal((int)Param.WebChamferOne);
            double bwh2 = data.ReadReal((int)Param.WebChamferTwo);

            // Factory arguments run W, H, flange thickness, web thickness, flange height and then
            // the two chamfers. This order differs from the Param enum, so positions must stay
            // aligned when editing.
            var item = cssFactory.CreateCrossSectionTChamfer2(W, H, hf, bw, hfh, bwh1, bwh2, material, id);

            base.SetCssItemFromData(data, item, material.Id);

            return item;
        }

        /// <summary>
        /// Check input parameters for the chosen library item
        /// </summary>
        /// <param name="data">data for UI</param>
        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult result = ResultOK();

            // The material check runs before the size checks and writes into the same result
            // through ref.
            this.CheckMaterial(data, ref result);

            double H = data.ReadReal((int)Param.H);
            double W = data.ReadReal((int)Param.W);
            double hf = data.ReadReal((int)Param.FlangeThickness);
            double bw = data.ReadReal((int)Param.WebThickness);
            double hfh = data.ReadReal((int)Param.FlangeHeight);
            double bwh1 = data.ReadReal((int)Param.WebChamferOne);
            double bwh2 = data.ReadReal((int)Param.WebChamferTwo);

            // The display name is formatted from H and W divided by myUnitLength, e.g. the metric
            // defaults 0.6 and 0.45 are each divided by it before formatting.
            data.Name = string.Format(TshapeResource.ValidationMinSizeMuMu, CssItemNames.BeamShapeTChamf2, H / myUnitLength, W / myUnitLength);

            string msg = "";

            // The nested ifs and && short-circuiting stop at the first CheckSize that returns
            // false, so msg describes only the first failing size. Sizes are tested in the order
            // H, W, flange height, both chamfers, web thickness, then flange thickness.
            if (CheckSize(this, H, ref msg))
                if (CheckSize(this, W, ref msg))
                    if (CheckSize(this, hfh, ref msg) && CheckSize(this, bwh1, ref msg) && CheckSize(this, bwh2, ref msg) && CheckSize(this, bw, ref msg))
                        CheckSize(this, hf, ref msg);

            // Any non-empty message marks the result as failed and returns before
            // SetLibItemToSktFromData runs.
            if (msg != "")
            {
                result.SetResultOK(false); result.SetMessage(msg);
                return result;
            }
            result.SetResultOK(true);
            SetLibItemToSktFromData(result, data);
            return result;
        }

        /// <summary>
        /// Builds an absolute URI by appending the picture name to the application base directory,
        /// and creates a new BitmapImage on each call.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage HelpPicture() => new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + SyneLin.WsLibCssService.PictureName.TShapeChamfer2, UriKind.Absolute));
        #endregion
    }
}
