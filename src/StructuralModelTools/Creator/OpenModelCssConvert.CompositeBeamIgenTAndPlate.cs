/*
 * Fills OpenModel parameter cross-sections from structural model cross-sections made of several
 * components, one with an I-shape and an asymmetric T shape and one with two rectangles. Each
 * converter copies the name and id and sets the type. It takes the main material from the first
 * component and the second material, stored as parameter gQ1, from the last component. It then
 * appends named parameters in a fixed order. Every path returns true, including the early exit
 * when either object has an unexpected type, which leaves the target unchanged.
 */
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
    static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Converts a composite beam I-profile to an OpenModel cross-section.
        /// </summary>
        private static bool ConvertCompositeBeamIgenT(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (smObj is not GALVENO.StructModel.Libraries.CrossSection.CrossSection smCss || ooObj is not CrossSectionParameter ooCss)
                return true;

            ooCss.Name = smCss.Name;
            ooCss.Id = smCss.Id;
            ooCss.CrossSectionType = CrossSectionType.CompositeBeamIgenT;
            // The reference is cast with as, so a lookup result that is not an OpenElementId
            // becomes a null id inside the ReferenceElement rather than an exception.
            ooCss.Material = new ReferenceElement(
                creator.GetOpenModelReference(smCss.Components.First().Material, refMap, false) as OpenElementId);

            // The first component must hold a ShapeIBase and the last a ShapeTAssym; otherwise the
            // as-cast yields null and the first property read below throws.
            ShapeIBase shape = smCss.Components.First().Shape as ShapeIBase;
            ShapeTAssym shapeCc = smCss.Components.Last().Shape as ShapeTAssym;

            // Eight I-shape values follow, height, both flange widths and thicknesses, web
            // thickness and both flange radii, each under its parameter name as written.
            ooCss.Parameters.Add(new ParameterDouble() { Name = "gE1", Value = shape.Height });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "gE2", Value = shape.TopFlangeWidth });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "hi", Value = shape.TopFlangeThickness });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "WCAUTO", Value = shape.BottomFlangeWidth });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "p5", Value = shape.BottomFlangeThickness });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "p6", Value = shape.WebThickness });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "p7", Value = shape.TopFlangeRadius });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "p8", Value = shape.BottomFlangeRadius });

            // Only the width, height and three thicknesses of the T shape are passed on.
            ooCss.Parameters.Add(new ParameterDouble() { Name = "bs", Value = shapeCc.Width });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "hs", Value = shapeCc.Height });

            ooCss.Parameters.Add(new ParameterDouble() { Name = "c", Value = shapeCc.TopFlangeThickness });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "tsf", Value = shapeCc.BottomFlangeThickness });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "ss", Value = shapeCc.RibThickness });

            // With a single component, First and Last are the same element, so gQ1 then points to
            // the same material as ooCss.Material.
            ooCss.Parameters.Add(new ParameterReferenceElement() { Name = "gQ1", Value = new ReferenceElement(
                creator.GetOpenModelReference(smCss.Components.Last().Material, refMap, false) as OpenElementId) });

            return true;
        }

        /// <summary>
        /// Converts a composite beam plate profile to an OpenModel cross-section.
        /// </summary>
        private static bool ConvertCompositeBeamPlate(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (smObj is not GALVENO.StructModel.Libraries.CrossSection.CrossSection smCss || ooObj is not CrossSectionParameter ooCss)
                return true;

            ooCss.Name = smCss.Name;
            ooCss.Id = smCss.Id;
            ooCss.CrossSectionType = CrossSectionType.CompositeBeamPlate;
            ooCss.Material = new ReferenceElement(
                creator.GetOpenModelReference(smCss.Components.First().Material, refMap, false) as OpenElementId);

            // Both components are read as Rectangle2D; a different shape type gives null and the
            // reads below throw.
            Rectangle2D rect1 = smCss.Components.First().Shape as Rectangle2D;
            Rectangle2D rect2 = smCss.Components.Last().Shape as Rectangle2D;
            
            // The first rectangle supplies height and width, the last supplies only its width.
            ooCss.Parameters.Add(new ParameterDouble() { Name = "tp", Value = rect1.Height });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "ef1", Value = rect1.Width });
            ooCss.Parameters.Add(new ParameterDouble() { Name = "bs", Value = rect2.Width });
            ooCss.Parameters.Add(new ParameterReferenceElement() { Name = "gQ1", Value = new ReferenceElement(
                creator.GetOpenModelReference(smCss.Components.Last().Material, refMap, false) as OpenElementId) });

            return true;
        }
    }
}
