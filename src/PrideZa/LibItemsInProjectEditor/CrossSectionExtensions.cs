/*
 * Decides whether a cross-section may be saved. It refuses one that has a parent reference or a
 * non-empty MPRL table id. Otherwise it converts it to a shape and refuses it when that shape's
 * type yields a sub-shape id, allowing the save in every other case.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using System;
using System.Text;

namespace PrideZa.LibItemsInProjectEditor
{
    public static class CrossSectionExtensions
    {
        public static bool IsSaveEnabled(this GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
        {
            if (css.ParentRef != null)
                return false;

            if (css.MprlTableID != Guid.Empty)
                return false;

            var shape = SMToShapeConverter.Convert(css, out var materials);
            // shape has Subshape - shape isn't predefined
            if (ShapeId.GetSubShapeId(ShapeId.GetType(ShapeId.GetId(shape))) != null)
                return false;

            return true;
        }
    }
}
