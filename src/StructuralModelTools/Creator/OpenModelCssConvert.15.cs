/*
 * Converts a two-component composite cross-section into an open model cross-section parameter of
 * type CompositeBeamBox1. The first component supplies the box beam geometry and the main
 * material. The last component supplies the top flange height and a second material. With a single
 * component, both roles read the same component.
 */
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Fills the open model parameter in place and returns true on every path.
        /// </summary>
        static private bool ConvertCompositeBeamBox1(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            // When either object is not of the expected type, nothing is written and true is still
            // returned.
            if (smObj is not CrossSection crossSection || ooObj is not CrossSectionParameter parameter)
                return true;

            parameter.Name = crossSection.Name;
            parameter.CrossSectionRotation = crossSection.CrossSectionRotation;
            parameter.CrossSectionType = CrossSectionType.CompositeBeamBox1;
            // The material reference is looked up through refMap, and the result is wrapped as a
            // ReferenceElement.
            parameter.Material = new ReferenceElement(creator.GetOpenModelReference(crossSection.CssComponents.First().Material, refMap, false) as OpenElementId);

            BeamShapeBox1 beamBox = crossSection.CssComponents.First().Geometry as BeamShapeBox1;
            BeamShapeRevU beamRev = crossSection.CssComponents.Last().Geometry as BeamShapeRevU;

            // Parameter names are the keys the open model expects, so they must keep this spelling
            // and each value must stay paired with its shape property.
            parameter.Parameters.Add(new ParameterDouble { Name = "width", Value = beamBox.Width });
            parameter.Parameters.Add(new ParameterDouble { Name = "height", Value = beamBox.Height });
            // The cut dimensions are taken from the box web width and web height.
            parameter.Parameters.Add(new ParameterDouble { Name = "cutWidth", Value = beamBox.WebWidth });
            parameter.Parameters.Add(new ParameterDouble { Name = "cutHeight", Value = beamBox.WebHeight });
            parameter.Parameters.Add(new ParameterDouble { Name = "topFlangeWidth", Value = beamBox.TopFlangeWidth });
            parameter.Parameters.Add(new ParameterDouble { Name = "topFlangeThicknessStart", Value = beamBox.TopFlangeThickness });
            parameter.Parameters.Add(new ParameterDouble { Name = "topFlangeCurveStart", Value = beamBox.TopFilletRadius });
            parameter.Parameters.Add(new ParameterDouble { Name = "webThicknessStart", Value = beamBox.WebThickness });
            parameter.Parameters.Add(new ParameterDouble { Name = "bottomFlangeThicknessStart", Value = beamBox.BottomFlangeThickness });
            parameter.Parameters.Add(new ParameterDouble { Name = "bottomFlangeCurveStart", Value = beamBox.BottomFilletRadius });
            parameter.Parameters.Add(new ParameterDouble { Name = "topFlangeCutWidth", Value = beamBox.TopFlangeCutWidth });

            // This is the only value taken from the reversed-U shape: its height becomes the top
            // flange height.
            parameter.Parameters.Add(new ParameterDouble { Name = "topFlangeHeight", Value = beamRev.Height });

            // The last component's material is stored as a named parameter, separate from
            // parameter.Material, which holds the first component's material.
            parameter.Parameters.Add(new ParameterReferenceElement { Name = "Material", Value = new ReferenceElement(creator.GetOpenModelReference(crossSection.CssComponents.Last().Material, refMap, false) as OpenElementId) });
            return true;
        }
    }
}
