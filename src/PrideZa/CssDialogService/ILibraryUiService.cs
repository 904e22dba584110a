/*
 * Declares the dialog service for cross sections. Each show method returns a cross section with
 * its material list, or null, and CreateModel and Convert translate between a cross section and a
 * shape model.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLibCssService;
using PrideZa.CssShapes.Models;
using PrideZa.LibItemsInProjectEditor;
using System;
using System.Collections.Generic;

namespace PrideZa.CssDialogService
{
    public interface ILibraryUiService
    {
        (ICrossSection, List<IMaterial>)? ShowCrossSectionEditDialog(IMaterials materials, ICrossSection css);

        (ICrossSection, List<IMaterial>)? ShowCrossSectionAddDialog(IMaterials materials, MaterialType materialType, bool materialsVisible = true, CssSelectorDialogFilter cssSelectorDialogFilter = null);

        /// <summary>
        /// Builds an editable shape model from an existing cross section, using the given materials
        /// set.
        /// </summary>
        ICssModel CreateModel(IMaterials materials, ICrossSection css);

        /// <summary>
        /// Turns a shape model and a material list back into a cross section.
        /// </summary>
        ICrossSection Convert(ICssModel model, List<IMaterial> materials);
    }
}
