namespace SyneLin.WsLibCssService.Lib.Geometry
{
    using CI.ApplicationSettings.PreDesign;
    using CI.CrossSection;
    using CI.Geometry2D;
    using CI.Math;
    using CI.Material;
    using CI.Presentation2D;
    using CI.SceneDrw2D;
    using CI.ServicesPresentTypes;
    using GALVENO.StructModel.DataStructures;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Sync;
    using SyneLin.Common;
    using SyneLin.WsLib;
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;

    #region internal class IShape : CssItemBase, ICssItem

    /// <summary>
    /// I shape
    /// </summary>
    internal class IShape : CssItemBase, ICssItem
    {
        /// <summary>
        /// I shape
        /// </summary>
        public IShape()
        {
        }

        /// <summary>
        /// GUID of the library item
        /// </summary>
        public static Guid ID = CssItem_GUID.IShape;

        #region parameters

        enum Param
        {
            /// <summary>
            /// Geometry name
            /// </summary>
            gGeom = 0,

            /// <summary>
            /// Height, H
            /// </summary>
            Height = 1,

            /// <summary>
            /// Upper flange width, BH
            /// </summary>
            TopFlangeWidth = 2,

            /// <summary>
            /// Lower flange width, BS
            /// </summary>
            BottomFlangeWidth = 3,

            /// <summary>
            /// Upper flange thickness, TS
            /// </summary>
            TopFlangeThickness = 4,

            /// <summary>
            /// Lower flange thickness, TH
            /// </summary>
            BottomFlangeThickness = 5,

            /// <summary>
            /// Web thickness, TW
            /// </summary>
            WebThickness = 6,

            /// <summary>
            /// Material name
            /// </summary>
            gMater = 7,

            /// <summary>
            /// Material, Mater
            /// </summary>
            Mater = 8
        }
        #endregion

        #region ICssItem

        /// <summary>
        /// GUI editor items definitions
        /// </summary>
        /// <param name="preferredRounding">Rounding settings</param>
        /// <returns>List of editor items</returns>
        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            // The editor lists fields in the order they are added: the geometry group first, then
            // the material group.
            var define = Item_Define(WsLib.Translator.CrossSection, "");
            define.AddGroup((int)Param.gGeom, WsLib.Translator.GeneralItem, "");            

            // length rounding can be set from settings if needed. Now all is in mm.
            const TypeUnit lengthTypeUnit = TypeUnit.mm;

            // distances are now rounded on mm, or in inches
            define.AddDouble((int)Param.Height, "H", WsLib.Translator.Height,
                                    preferredRounding == PreferredRounding.Metric ? 0.8 : 30.0 * IN, TypeUnit.mm);
            // Widths and thicknesses use lengthTypeUnit. Height passes TypeUnit.mm directly, which
            // is the same unit.
            define.AddDouble((int)Param.TopFlangeWidth, "BH", WsLib.Translator.UpperFlWidth,
                                    preferredRounding == PreferredRounding.Metric ? 0.45 : 18.0 * IN, lengthTypeUnit);
            define.AddDouble((int)Param.BottomFlangeWidth, "BS", WsLib.Translator.BottomFlWidth,
                                    preferredRounding == PreferredRounding.Metric ? 0.45 : 18.0 * IN, lengthTypeUnit);
            define.AddDouble((int)Param.BottomFlangeThickness, "TH", WsLib.Translator.BottomFlThickness,
                                    preferredRounding == PreferredRounding.Metric ? 0.18 : 7.0 * IN, lengthTypeUnit);
            define.AddDouble((int)Param.TopFlangeThickness, "TS", WsLib.Translator.UpperFlThickness,
                                    preferredRounding == PreferredRounding.Metric ? 0.18 : 7.0 * IN, lengthTypeUnit);
            define.AddDouble((int)Param.WebThickness, "TW", WsLib.Translator.WebThickness,
                                    preferredRounding == PreferredRounding.Metric ? 0.16 : 6.0 * IN, lengthTypeUnit);

            define.AddGroup((int)Param.gMater, WsLib.Translator.Material, "");
            // The material editor object is preset to steel, so the picker starts on steel grades.
            var material = new MaterialMprlData();
            material.MaterialType = MaterialType.kSteel;
            // Param.Mater is the key that GetSteel and InitSteel use to read and write this
            // material.
            define.AddObject((int)Param.Mater, WsLib.Translator.MaterialItem, "", material, true, TypeUnit.None, null);

            return define;
        }

        /// <summary>
        /// Update library item from ICrossSection
        /// </summary>
        /// <param name="data">Library data</param>
        /// <param name="iCrossSection">ICrossSection</param>
        /// <param name="materialId">id of steel material</param>
        public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);

            var shape = iCrossSection.Components.Items[0].Shape as ShapeIBase;

            data.Set((int)Param.Height, shape.Depth);
            data.Set((int)Param.TopFlangeWidth, shape.TopWidth);
            data.Set((int)Param.BottomFlangeWidth, shape.BottomWidth);
            data.Set((int)Param.TopFlangeThickness, shape.TopFlangeThickness);
            data.Set((int)Param.BottomFlangeThickness, shape.BottomFlangeThickness);
            data.Set((int)Param.WebThickness, shape.WebThickness);

            // Validation
            ((ICssItem)this).Validate(data);
            string title = data.Name;
            if (iCrossSection.Name == title)
            {
                data.Name = title;
            }
            else
            {
                // If the generated name differs from the cross-section's Title, the Title is kept
                // as a StringParam under key -1. Then data.Name is set back to the generated name.
                var match = iCrossSection.Name;
                if (string.CompareOrdinal(title, match) != 0)
                {
                    var item = new StringParam();
                    item.Value = match;
                    data.WriteObject(-1, item);
                }
                data.Name = title;
            }
            // The steel is set up with the thickness of the first part, which can matter for
            // thickness-dependent steel properties.
            InitSteel((int)Param.Mater, data, materialId, iCrossSection.Components.Items[0].Thickness);
        }

        /// <summary>
        /// Library item to ICrossSection
        /// </summary>
        /// <param name="data">Library data</param>
        /// <param name="cssFactory">cssFactory</param>
        /// <param name="convTable">Material converter</param>
        /// <returns>ICrossSection</returns>
        public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
        {
            // The material is resolved first because its Id is written back to the data once the
            // section exists.
            IMaterial material = GetSteel(data, convTable, (int)Param.Mater, MaterialType.kSteel);

            // Geometry data
            double height = data.D(1);
            // These indices must stay equal to the Param values (2 = TopFlangeWidth ... 6 =
            // WebThickness). Renumbering Param would silently change which value lands in which
            // argument.
            double upperFlangeWidth = data.D(2);
            double bottomFlangeWidth = data.D(3);
            double upperFlangeThickness = data.D(4);
            double bottomFlangeThickness = data.D(5);
            double webThickness = data.D(6);

            // Create shape 
            ICrossSection ics = cssFactory.CreateISection(height, upperFlangeWidth, bottomFlangeWidth, upperFlangeThickness,
                                                          bottomFlangeThickness, webThickness, material, id);

            // This keeps the stored material id in step with the material actually used for the
            // section.
            UpdateMaterialId(data, ics, material.Id);

            return ics;
        }

        /// <summary>
        /// Validation
        /// </summary>
        /// <param name="data">Library data</param>
        /// <returns>Validation result</returns>
        ValidateResult ICssItem.Validate(LibItemData data)
        {
            // IsOk stays at its default until one of the two outcome branches below sets it.
            ValidateResult result = new ValidateResult();

            // The shared checks in DoBaseValidation run before the dimension checks and can
            // already record results in result.
            DoBaseValidation(data, ref result);

            var height = data.D((int)Param.Height);
            var upperFlangeWidth = data.D((int)Param.TopFlangeWidth);
            var bottomFlangeWidth = data.D((int)Param.BottomFlangeWidth);
            var upperFlangeThickness = data.D((int)Param.TopFlangeThickness);
            var bottomFlangeThickness = data.D((int)Param.BottomFlangeThickness);
            var webThickness = data.D((int)Param.WebThickness);

            /////// validation of cross - section
            data.Name = string.Format("{0}: {1} × {2}", WsLib.Translator.CrossSection,
                    height / myUnitLength, upperFlangeWidth / myUnitLength);

            //check parameters that zero is not entered as a value - NO generation of message but nothing generated.
            string error_message = "";
            // Each Zero call may append to error_message. The outcome is decided by the message
            // below, not by the value of this expression.
            if (Zero(height, ref error_message) && Zero(upperFlangeWidth, ref error_message)
                && Zero(bottomFlangeWidth, ref error_message) && Zero(upperFlangeThickness, ref error_message)
                && Zero(bottomFlangeThickness, ref error_message) && Zero(webThickness, ref error_message));

            // Any non-empty message marks the item invalid. In that case result.Data is left
            // unset.
            if (error_message != "")
            { // check if cross-section is not empty - then we must generate not valid cs
                result.IsOk = false;
                result.Title = error_message;
                return result;
            }

            // all is ok
            result.IsOk = true;
            // Data is handed back only when every dimension passed the zero check.
            result.Data = data;
            return result;
        }
        #endregion

        #region Help picture

        /// <summary>
        /// HelpPicture that is shown on the GUI editor
        /// </summary>
        /// <returns>Image of the Library item</returns>
        public BitmapImage HelpPicture()
        {
            // The picture is looked up two folders above the assembly directory, under
            // HelpPictures\Steel. If the file is absent there, loading the image fails.
            return new BitmapImage(new Uri(Path.GetDirectoryName(BMP64.ASSEMBLY_LOCATION) + @"\..\..\HelpPictures\Steel\I_Shape.png", UriKind.Absolute));
        }

        #endregion
    }
    #endregion
}
