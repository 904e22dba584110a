/*
 * Converts a parametric concrete section of the ShapeTrev1 kind between library item data and a
 * model cross-section. Define declares a geometry group, five dimensions that must be greater than
 * zero, and a concrete material slot, all keyed by the Param numbers. GetCrossSection reads those
 * values back out of the data and builds the section through the factory. UpdateCrossSection goes
 * the other way, copying an existing section's sizes, name and material into the data. Validate
 * checks each dimension and writes a size caption into the data's InputName.
 */
using System;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Lib.General;
using CI.Geometry2D;
using GALVENO.StructModel.Sync;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Common;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
    internal class TShapeRev1 : CssItemBase, ICssItem
    {
        public static Guid ID = CssItem_GUID.BeamShapeTrev1;

        /// <summary>
        /// Slot numbers inside LibItemData. Define, the reads and the writes all use these same
        /// numbers, so renumbering one changes which stored value it refers to.
        /// </summary>
        private enum Param
        {
            gGeom = 0,
            Height = 1,
            Width = 2,
            WebThickness = 3,
            FlangeHeight = 4,
            BottomFlangeHeight = 5,
            gMater = 6,
            Mater = 7
        }

        public TShapeRev1() : base() { }


        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            LibItemDefine define = GetDefine("");
            define.AddObject<string>((int)Param.gGeom, "Geometry", "");

            // Each default depends on the rounding preference: Metric gives a plain number (0.6
            // here), and any other preference gives a multiple of IN (25 here). The validator
            // rejects zero and negative input.
            define.AddAttribute((int)Param.Height, Resource.Input_Height, preferredRounding == PreferredRounding.Metric ? 0.6 : 25 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.Width, Resource.Input_Width, preferredRounding == PreferredRounding.Metric ? 0.45 : 18 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.WebThickness, Resource.Input_Width_WebThick, preferredRounding == PreferredRounding.Metric ? 0.2 : 8 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.FlangeHeight, Resource.Input_Height_flange_bottom_H1, preferredRounding == PreferredRounding.Metric ? 0.16 : 6 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.BottomFlangeHeight, Resource.Input_Height_flange_H2, preferredRounding == PreferredRounding.Metric ? 0.03 : 1 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());


            define.AddObject((int)Param.gMater, Resource.Input_Metarial, "");
            // The material slot defaults to a concrete entry, matching the concrete type that
            // GetCrossSection requests.
            define.AddObject((int)Param.Mater, Resource.Input_Metarial, "", new MaterialMprlData() { MaterialType = MaterialType.Concrete },
                true, SyneLin.Common.TypeUnit.dimNone);

            return define;
        }

        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);

            // Expects the first contour of the first cross-section to be a ShapeTrev1. With any
            // other contour the cast yields null and the dimension reads below throw.
            ShapeTrev1 shape = iCrossSection.CrossSectionsList[0].GeometryShape.GetCrossSection().Contours[0] as ShapeTrev1;

            data.WriteObject<double>((int)Param.Height, shape.DimH);
            data.WriteObject<double>((int)Param.Width, shape.DimW);
            data.WriteObject<double>((int)Param.WebThickness, shape.Dimbw);
            data.WriteObject<double>((int)Param.FlangeHeight, shape.Dimhf);
            data.WriteObject<double>((int)Param.BottomFlangeHeight, shape.Dimbfh);

            // Validate also writes a size caption into data.InputName. The name handling below
            // overwrites it with the item name in both branches.
            ValidateResult result = ((ICssItem)this).Validate(data);

            string iCssName = iCrossSection.Name;
            string itemName = data.CssName;
            if (string.Equals(iCssName, itemName))
            {
                data.InputName = itemName;
            }
            else
            {
                if (itemName != iCssName)
                {
                    StringParam cssName = new StringParam();
                    cssName.Value = iCssName;
                    // When the section's name differs from the item's, the section name is stored
                    // as a StringParam in slot -1, outside the Param numbers.
                    data.WriteObject(-1, cssName);
                }
                data.InputName = itemName;
            }

            // The first contour's material is written to the Mater slot along with the given
            // materialId.
            WriteMatAux((int)Param.Mater, data, materialId, iCrossSection.CrossSectionsList[0].GeometryShape.GetCrossSection().Contours[0].Material);
        }

        public override GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            GALVENO.StructModel.Libraries.Material.IMaterial mater = GetMaterialByConversionTable(data, convTable, (int)Param.Mater, MaterialType.Concrete);

            double H = data.ReadObject<double>((int)Param.Height);
            double W = data.ReadObject<double>((int)Param.Width);
            double bw = data.ReadObject<double>((int)Param.WebThickness);
            double hf = data.ReadObject<double>((int)Param.FlangeHeight);
            double bfh = data.ReadObject<double>((int)Param.BottomFlangeHeight);

            // The factory takes width first (W, H, hf, bw, bfh), which is not the order of the
            // Param slots.
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection shape = cssFactory.CreateShapeTrev1(W, H, hf, bw, bfh, mater, id);

            SetGeometryShapeInputAux((LibItemData)data, shape);

            return shape;
        }

        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult result = new ValidateResult();

            ValidateBasic(this, data, ref result);

            double dimH = data.ReadObject<double>((int)Param.Height);
            double dimW = data.ReadObject<double>((int)Param.Width);
            double dimbw = data.ReadObject<double>((int)Param.WebThickness);
            double dimhf = data.ReadObject<double>((int)Param.FlangeHeight);
            double dimbfh = data.ReadObject<double>((int)Param.BottomFlangeHeight);


            // The caption divides height and width by myUnitLength. For example, with myUnitLength
            // 1, H 0.6 and W 0.45 give "<aspect-ratio text>: 0.6 x 0.45".
            data.InputName = Resource.UI_AspectRatio + ": " + (dimH / myUnitLength) + " x " + (dimW / myUnitLength);
            string errorTooltip = "";
            // The checks are nested so that no later dimension is checked once ValidateWhm rejects
            // an earlier one. The order is H, W, bw, hf, bfh.
            if (ValidateWhm(this, dimH, ref errorTooltip))
            {
                if (ValidateWhm(this, dimW, ref errorTooltip))
                {
                    if (ValidateWhm(this, dimbw, ref errorTooltip))
                    {
                        if (ValidateWhm(this, dimhf, ref errorTooltip))
                        {
                            ValidateWhm(this, dimbfh, ref errorTooltip);
                        }
                    }
                }
            }


            // A non-empty tooltip marks the item invalid and is passed on in the result. An empty
            // one leaves it valid.
            if (!string.IsNullOrEmpty(errorTooltip))
            {
                result.IsValid = false;
                result.ErrorTooltip = errorTooltip;
                return result;
            }

            result.IsValid = true;

            return result;
        }

        public System.Windows.Media.Imaging.BitmapImage HelpPicture()
        {
            // The path is built by plain concatenation onto the installation images folder and
            // must form an absolute URI.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(CScs.GetImagesInstallationPath() + "RsShapes/func_json_65.png", UriKind.Absolute));
        }
    }
}
