/*
 * Describes a reversed T cross-section as an editable library item with height, width, web
 * thickness, flange thickness and a material. Define declares these parameters with metric or inch
 * defaults, and Validate checks the sizes and sets the display name. GetCrossSection turns the
 * stored values into a cross-section through the factory, while UpdateCrossSection copies an
 * existing ShapeTrev back into the data. Parameter keys are the integer values of Param and are
 * shared by all these methods.
 */
using CI.ApplicationSettings.PreDesign;
using System;
using System.Windows.Media.Imaging;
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
    /// Shape of reversed T-shape cross-section
    /// </summary>
    internal class TShapeRev : CssItemBase, ICssItem
    {
        /// <summary>
        /// The keys are gGeom = 0, H = 1, W = 2, WebThickness = 3, FlangeThickness = 4, gMater = 5
        /// and Mater = 6. The literal 6 in UpdateCrossSection depends on Mater keeping that value.
        /// </summary>
        private enum Param
        {
           gGeom = 0, H, W, WebThickness, FlangeThickness, gMater, Mater
        }
        public TShapeRev() { }

        public static Guid ID = CssItem_GUID.TShapeRev;

        #region ICssItem Members
        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            LibItemDefine def = Define(CssItemNames.TShapeRev, "");

            def.AddCategory((int)Param.gGeom, GeomTypeResource.LibPar_Geom, "");
            
            // Metric defaults are plain numbers, otherwise whole multiples of IN, e.g. W is 0.45
            // metric or 17 * IN.
            def.AddReal((int)Param.H, "", GeomTypeResource.LibPar_H, preferredRounding == PreferredRounding.Metric ? 0.6 : 25 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.W, "", GeomTypeResource.LibPar_W, preferredRounding == PreferredRounding.Metric ? 0.45 : 17 * IN, Common.TypeUnit.LENGTH);

            def.AddReal((int)Param.WebThickness, "", GeomTypeResource.H_w, preferredRounding == PreferredRounding.Metric ? 0.2 : 8 * IN, Common.TypeUnit.LENGTH);
            def.AddReal((int)Param.FlangeThickness, "", GeomTypeResource.W_f, preferredRounding == PreferredRounding.Metric ? 0.16 : 7 * IN, Common.TypeUnit.LENGTH);

            def.AddCategory((int)Param.gMater, CssResource.Material, "");
            MaterialMprlData material = GetMaterial();
            // The default material is given type C, the same type GetCrossSection requests from
            // the library.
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
            // Expects the first component's geometry to be a ShapeTrev; otherwise the as-cast
            // yields null and the first WriteReal throws a NullReferenceException.
            ShapeTrev shape = iCrossSection.Components.Items[0].Geometry as ShapeTrev;

            data.WriteReal((int)Param.H, shape.H);
            data.WriteReal((int)Param.W, shape.W);
            // Th feeds flange thickness and Sh feeds web thickness, mirroring the th and sh reads
            // in GetCrossSection so that a round trip keeps the values.
            data.WriteReal((int)Param.FlangeThickness, shape.Th);
            data.WriteReal((int)Param.WebThickness, shape.Sh);

            Validate(data);
            string name = data.Name;
            if (iCrossSection.Name == name)
            {
                data.Name = name;
            }
            else
            {
                string description = iCrossSection.Description;
                // A description that differs from the item name is preserved under key -1 as a
                // StringParam.
                if (name != description)
                {
                    data.WriteObject(-1, new StringParam() { Value = description });
                }
                data.Name = name;
            }

            // 6 is the integer value of Param.Mater, the slot that takes the section's material.
            base.SetMaterialFromSectionMaterial(6, data, materialId, iCrossSection.Components.Items[0].Material);
        }

        /// <summary>
        /// Conversion of the library item to a cross-section
        /// </summary>
        /// <param name="data">data for UI</param>
        /// <param name="cssFactory">interface for creating cross-sections</param>
        /// <param name="convTable">inverse material identifier</param>
        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {

            IMaterial material = GetMaterialFromLibrary(data, convTable, (int)Param.Mater, MaterialType.C);
            double H = data.ReadReal((int)Param.H);
            double W = data.ReadReal((int)Param.W);
            double th = data.ReadReal((int)Param.FlangeThickness);
            double sh = data.ReadReal((int)Param.WebThickness);

            // The factory takes web thickness sh before flange thickness th, the reverse of their
            // order in Param.
            var item = cssFactory.CreateCrossSectionTrev(W, H, sh, th, material, id);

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

            this.CheckMaterial(data, ref result);

            double H = data.ReadReal((int)Param.H);
            double W = data.ReadReal((int)Param.W);
            double th = data.ReadReal((int)Param.FlangeThickness);
            double sh = data.ReadReal((int)Param.WebThickness);

            // The display name uses H and W divided by myUnitLength, so it follows the current
            // length unit rather than the stored values.
            data.Name = string.Format(TshapeResource.ValidationMinSizeMuMu, CssItemNames.TShapeRev, H / myUnitLength, W / myUnitLength);

            string msg = "";
            // Checks stop at the first failing CheckSize, tested in the order H, W, web thickness,
            // then flange thickness, so msg reports only that first failure.
            if (CheckSize(this, H, ref msg))
                if (CheckSize(this, W, ref msg))
                    if (CheckSize(this, sh, ref msg))
                        CheckSize(this, th, ref msg);

            // A non-empty message fails the result and skips SetLibItemToSktFromData.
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
        /// The picture path is the application base directory followed by the picture name, and it
        /// is loaded as a new BitmapImage on each call.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage HelpPicture() => new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + SyneLin.WsLibCssService.PictureName.TShapeRev, UriKind.Absolute));
        #endregion
    }
}
