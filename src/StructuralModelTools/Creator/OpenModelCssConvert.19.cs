/*
 * Converts a composite cross-section from the structural model into an OpenModel cross-section
 * parameter of the composite I-beam type. The first component is read as an I-shape and the last
 * as a rectangle, and their dimensions are appended as keyed double parameters to the target's
 * parameter list. The materials of both components are resolved through
 * creator.GetOpenModelReference with the shared refMap.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using CiCldData = CI.ProjectData.CrossSection.CldData;
using LanguageExt;
using CI.Common.ErrorEvaluation.Trace;
using CI.Geometry2D.Polygon;
using Singletons;

namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        static bool ConvertCompositeBeamShapeIgen(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            CrossSection smCrossSection = smObj as CrossSection;
            CrossSectionParameter lorderelCrossSectionParameter = ooObj as CrossSectionParameter;

            // Returns true without touching anything when either object is not of the expected
            // type, so a mismatched pair gives the same result as a converted one.
            if (smCrossSection == null || lorderelCrossSectionParameter == null)
            {
                return true;
            }

            lorderelCrossSectionParameter.Name = smCrossSection.Name;
            lorderelCrossSectionParameter.Gamma = smCrossSection.PermanentMaterialFactor;
            lorderelCrossSectionParameter.Type = CrossSectionType.CompositeBeamShapeIGen;
            // The first component supplies the section-level material; First throws on an empty
            // component list, so at least one component is required.
            lorderelCrossSectionParameter.Material = new ReferenceElement(creator.GetOpenModelReference(smCrossSection.CssComponents.First().EvaluationMaterial, refMap, false) as OpenElementId);

            // Order matters here: the first component is read as the I-shape and the last as the
            // rectangle, and with a single component both calls return that same component.
            ShapeIBase s0 = smCrossSection.CssComponents.First().ComponentShape as ShapeIBase;
            Rectangle2D s1 = smCrossSection.CssComponents.Last().ComponentShape as Rectangle2D;

            var para = lorderelCrossSectionParameter.Parameters;

            // Each key comes from ParameterKeys.Create2 with a fixed number, and each value is
            // read from the matching I-shape measure.
            ParameterDouble height = new ParameterDouble() { Id = ParameterKeys.Create2(49034) };
            height.Value = s0.Height();
            para.Add(height);

            ParameterDouble bf = new ParameterDouble() { Id = ParameterKeys.Create2(49050) };
            bf.Value = s0.WidthUpper();
            para.Add(bf);

            ParameterDouble tf = new ParameterDouble() { Id = ParameterKeys.Create2(49013) };
            tf.Value = s0.ThicknessUpper();
            para.Add(tf);

            ParameterDouble hw = new ParameterDouble() { Id = ParameterKeys.Create2(48929) };
            hw.Value = s0.h0Upper();
            para.Add(hw);

            ParameterDouble bw = new ParameterDouble() { Id = ParameterKeys.Create2(48934) };
            bw.Value = s0.WidthMiddle();
            para.Add(bw);

            ParameterDouble tw = new ParameterDouble() { Id = ParameterKeys.Create2(49057) };
            tw.Value = s0.ThicknessMiddle();
            para.Add(tw);

            ParameterDouble tf1 = new ParameterDouble() { Id = ParameterKeys.Create2(49098) };
            tf1.Value = s0.ThicknessLower();
            para.Add(tf1);

            ParameterDouble r1 = new ParameterDouble() { Id = ParameterKeys.Create2(49066) }; 
            r1.Value = s0.RadiusUpper();
            para.Add(r1);

            // r0 and r take the rectangle's width and height instead of I-shape values.
            ParameterDouble r0 = new ParameterDouble() { Id = ParameterKeys.Create2(48977) }; 
            r0.Value = s1.Width;
            para.Add(r0);

            ParameterDouble r = new ParameterDouble() { Id = ParameterKeys.Create2(48982) }; 
            r.Value = s1.Height;
            para.Add(r);

            // c is the fixed value 0.25 and is not read from either shape.
            ParameterDouble c = new ParameterDouble() { Id = ParameterKeys.Create2(48359) }; 
            c.Value = 0.25;
            para.Add(c);

            // The last component's material is stored as a reference parameter, separate from the
            // Material set earlier from the first component.
            ParameterReferenceElement material = new ParameterReferenceElement() { Id = ParameterKeys.Create2(49175) };
            material.Value = new ReferenceElement(creator.GetOpenModelReference(smCrossSection.CssComponents.Last().EvaluationMaterial, refMap, false) as OpenElementId);
            para.Add(material);

            return true;
        }
    }
 }
