/*
 * Converts a parametric concrete section of the ShapeTrev2 kind between library item data and a
 * model cross-section. Define declares five dimension inputs that must be positive, plus a
 * concrete material. GetCrossSection reads them to build the section through the factory.
 * UpdateCrossSection copies an existing section's sizes, name and material back into the data,
 * then runs Validate. Validate checks the dimensions one by one and sets a size caption.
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
    internal class TShapeRev2 : CssItemBase, ICssItem
    {
        public static Guid ID = CssItem_GUID.BeamShapeTrev2;

        /// <summary>
        /// The same numbers key Define, the reads and the writes. Here FlangeHeight is slot 3 and
        /// WebThickness is slot 4, the reverse of the TShapeRev1 numbering.
        /// </summary>
        private enum Param
        {
            gGeom = 0,
            Height = 1,
            Width = 2,
            FlangeHeight = 3,
            WebThickness = 4,
            BottomFlangeWidth = 5,
            gMater = 6,
            Mater = 7
        }

        public TShapeRev2() : base() { }


        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            LibItemDefine define = GetDefine("");
            define.AddObject<string>((int)Param.gGeom, "Geometry", "");

            define.AddAttribute((int)Param.Height, Resource.Input_Height, preferredRounding == PreferredRounding.Metric ? 0.6 : 25 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.Width, Resource.Input_Width, preferredRounding == PreferredRounding.Metric ? 0.45 : 18 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            // FlangeHeight carries the same Input_Height label as Height. Its default is 0.16
            // under Metric rounding, otherwise 6 times IN.
            define.AddAttribute((int)Param.FlangeHeight, Resource.Input_Height, preferredRounding == PreferredRounding.Metric ? 0.16 : 6 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            define.AddAttribute((int)Param.WebThickness, Resource.Input_Width_WebThick, preferredRounding == PreferredRounding.Metric ? 0.2 : 8 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());
            // BottomFlangeWidth is labelled with Input_Height_WebThick. It defaults to 0.05 under
            // Metric rounding, otherwise 1.5 times IN, and like every dimension it must be greater
            // than zero.
            define.AddAttribute((int)Param.BottomFlangeWidth, Resource.Input_Height_WebThick, preferredRounding == PreferredRounding.Metric ? 0.05 : 1.5 * IN, TypeUnit.DimHightSection, true, ValidatorDoubleGreaterThanZero.GetValidator());

            define.AddObject((int)Param.gMater, Resource.Input_Metarial, "");
            define.AddObject((int)Param.Mater, Resource.Input_Metarial, "", new MaterialMprlData() { MaterialType = MaterialType.Concrete },
                true, SyneLin.Common.TypeUnit.dimNone);

            return define;
        }


        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);

            // Requires the first contour of the first cross-section to be a ShapeTrev2. Otherwise
            // the cast gives null and reading DimH throws.
            ShapeTrev2 shape = iCrossSection.CrossSectionsList[0].GeometryShape.GetCrossSection().Contours[0] as ShapeTrev2;

            data.WriteObject<double>((int)Param.Height, shape.DimH);
            data.WriteObject<double>((int)Param.Width, shape.DimW);
            data.WriteObject<double>((int)Param.FlangeHeight, shape.Dimhf);
            data.WriteObject<double>((int)Param.WebThickness, shape.Dimbw);
            data.WriteObject<double>((int)Param.BottomFlangeWidth, shape.Dimbwh);

            // The returned result is not read afterwards. Only the caption that Validate writes to
            // InputName remains until the lines below replace it.
            ValidateResult result = ((ICssItem)this).Validate(data);

            string iCssName = iCrossSection.Name;
            string itemName = data.CssName;
            // Equal names just copy the item name to InputName. Different names also save the
            // section name under slot -1. Either way InputName ends up as the item name.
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
                    data.WriteObject(-1, cssName);
                }
                data.InputName = itemName;
            }

            // The material is taken from the same first contour and written under the Mater slot
            // with materialId.
            WriteMatAux((int)Param.Mater, data, materialId, iCrossSection.CrossSectionsList[0].GeometryShape.GetCrossSection().Contours[0].Material);
        }


        public override GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            // The stored material is resolved through the conversion table and requested as
            // concrete.
            GALVENO.StructModel.Libraries.Material.IMaterial mater = GetMaterialByConversionTable(data, convTable, (int)Param.Mater, MaterialType.Concrete);


            double h = data.ReadObject<double>((int)Param.Height);
            double b = data.ReadObject<double>((int)Param.Width);
            double bw = data.ReadObject<double>((int)Param.WebThickness);
            double hf = data.ReadObject<double>((int)Param.FlangeHeight);
            double bwh = data.ReadObject<double>((int)Param.BottomFlangeWidth);

            // The argument order is width, height, flange height, web thickness, bottom flange
            // width. Keep it aligned with CreateShapeTrev2 rather than with the slot numbers.
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection shape = cssFactory.CreateShapeTrev2(b, h, hf, bw, bwh, mater, id);

            SetGeometryShapeInputAux((LibItemData)data, shape);

            return shape;
        }

        ValidateResult ICssItem.Validate(LibItemData data)
        {
            ValidateResult result = new ValidateResult();

            ValidateBasic(this, data, ref result);

            double dimh = data.ReadObject<double>((int)Param.Height);
            double dimb = data.ReadObject<double>((int)Param.Width);
            double dimbw = data.ReadObject<double>((int)Param.WebThickness);
            double dimhf = data.ReadObject<double>((int)Param.FlangeHeight);
            double dimbwh = data.ReadObject<double>((int)Param.BottomFlangeWidth);


            // For example, h 0.6 and b 0.45 with myUnitLength 1 produce "<aspect-ratio text>: 0.6
            // x 0.45". Other dimensions do not appear in the caption.
            data.InputName = Resource.UI_AspectRatio + ": " + (dimh / myUnitLength) + " x " + (dimb / myUnitLength);
            string errorTooltip = "";
            // The nested checks stop at the first rejected value. The order is h, b, hf, bw, then
            // bwh, so a bad width hides any problem in the flange or web.
            if (ValidateWhm(this, dimh, ref errorTooltip))
            {
                if (ValidateWhm(this, dimb, ref errorTooltip))
                {
                 
                        if (ValidateWhm(this, dimhf, ref errorTooltip))
                        {
                            if (ValidateWhm(this, dimbw, ref errorTooltip))
                            {
                                ValidateWhm(this, dimbwh, ref errorTooltip);
                            }
                        }
                }
            }

            // Any text left in errorTooltip makes the result invalid and carries that text.
            // Otherwise the item is reported valid.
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
            // The image path is the installation images folder joined by concatenation with a
            // relative file name, and is parsed as an absolute URI.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(CScs.GetImagesInstallationPath() + "RsShapes/func_json_66.png", UriKind.Absolute));
        }

    }
}
