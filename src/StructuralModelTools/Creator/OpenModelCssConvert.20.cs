/*
 * Fills an OpenModel cross-section parameter from a structural-model cross-section made of two
 * components: an I-shape with haunches and chamfers first, and an asymmetric T-shape last. The
 * creator turns each component into an OpenModel element reference through the shared refMap, and
 * those references are stored on the parameter. Each dimension is then copied into a named double
 * parameter.
 */
#nullable disable
using CI.Common.StructureMetrics;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.ReinforcedSection.CrossSection.Common.Model;
using CI.ReinforcedSection.CrossSection.Common.ShapeGenerator;
using GALVENO.StructModel;
using GALVENO.StructModel.Elements;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using System.Collections.Generic;
using System.Linq;
using CssComponent = GALVENO.StructModel.Libraries.CrossSection.ICssComponent;
using GALVENO.StructModel.Libraries.CrossSection;
using Singletons;


namespace StructuralModelTools.Creator;

internal static partial class OpenModelCssConvert
{
    #region CompositeBeam

    /// <summary>
    /// Returns true in every case, so a pair of objects with other types is simply left unchanged.
    /// </summary>
    private static bool ConvertCompositeBeamShapeIT(OpenModelCreator creator, object ooObj, object smObj,
        OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
    {
        // Both the source and target types must match before any field is written; otherwise
        // nothing is touched.
        if (smObj is not GALVENO.StructModel.Libraries.CrossSection.CrossSection crossSection || ooObj is not CrossSectionParameter crossSectionParameter)
            return true;

        crossSectionParameter.Name = crossSection.Name;
        crossSectionParameter.Material = crossSection.Material.Name;

        crossSectionParameter.Type = CrossSectionType.Beam_Shape_I;

        // The first component's reference is resolved through the creator and refMap, and the
        // result is cast with as, so a reference of another type becomes a null id.
        crossSectionParameter.SteelProject =
            new ReferenceElement(creator.GetOpenModelReference(crossSection.Components.First().Cast(),
                refMap, false) as OpenElementId);

        // The first component must be a BeamShapeIHaunchChamfer and the last a ShapeTAssym;
        // otherwise these casts yield null and the first read from them throws.
        var sm = crossSection.Components.First()
            as BeamShapeIHaunchChamfer;
        var asy = crossSection.Components.Last() as ShapeTAssym;

        // New entries are appended to the existing Parameters list, so parameters already present
        // are kept.
        var par = crossSectionParameter.Parameters;
        var hl = new ParameterDouble();
        hl.Name = ParameterKeys.Create2(49034);// 'Haunch length (top)
        hl.Value = sm.Hl;
        par.Add(hl);

        var hl1 = new ParameterDouble();
        hl1.Name = ParameterKeys.Create2(49050);// 'Haunch length (bottom)
        hl1.Value = sm.Hl1;
        par.Add(hl1);

        var tw1 = new ParameterDouble();
        tw1.Name = ParameterKeys.Create2(49013);// 'Web thickness (top)
        tw1.Value = sm.Tw1;
        par.Add(tw1);

        var tf1 = new ParameterDouble();
        tf1.Name = ParameterKeys.Create2(48929);// 'Flange thickness (top)
        tf1.Value = sm.Tf1;
        par.Add(tf1);

        var tw = new ParameterDouble();
        tw.Name = ParameterKeys.Create2(48934);// 'Web thickness (bottom)
        tw.Value = sm.Tw;
        par.Add(tw);

        var c = new ParameterDouble();
        c.Name = ParameterKeys.Create2(49057);// 'Position of upper bottom flange centre
        c.Value = sm.C;
        par.Add(c);

        var n1 = new ParameterDouble();
        n1.Name = ParameterKeys.Create2(49098);// 'Radial chamfer - top
        n1.Value = sm.N1;
        par.Add(n1);

        var n2 = new ParameterDouble();
        n2.Name = ParameterKeys.Create2(49066);// 'Radial chamfer - bottom
        n2.Value = sm.N2;
        par.Add(n2);

        var n3 = new ParameterDouble();
        n3.Name = ParameterKeys.Create2(49141);// 'Radial chamfer - web toe
        n3.Value = sm.N3;
        par.Add(n3);

        // From here on, dimensions come from the last component rather than the first.
        var dw = new ParameterDouble();
        dw.Name = ParameterKeys.Create2(48977);// 'Clear web height
        dw.Value = asy.Dw;
        par.Add(dw);

        var b = new ParameterDouble();
        b.Name = ParameterKeys.Create2(48982);// 'Top flange width
        b.Value = asy.B;
        par.Add(b);

        var b1 = new ParameterDouble();
        b1.Name = ParameterKeys.Create2(48359);// 'Bottom flange width
        b1.Value = asy.B1;
        par.Add(b1);

        // This value is not copied directly: it is derived as the component's Tf minus its Dw.
        var tf = new ParameterDouble();
        tf.Name = ParameterKeys.Create2(48972);// 'Flange thickness (bottom)
        tf.Value = asy.Tf - asy.Dw;
        par.Add(tf);

        var hw = new ParameterDouble();
        hw.Name = ParameterKeys.Create2(48960);// 'Total depth
        hw.Value = asy.Hw;
        par.Add(hw);

        // Mirrors SteelProject above, but resolves the last component, so one parameter can refer
        // to both steel parts.
        var boottomSteel = new ParameterReferenceElement();
        boottomSteel.Name = ParameterKeys.Create2(49175);// 'Bottom steel
        boottomSteel.Value = new ReferenceElement(creator.GetOpenModelReference(crossSection.Components.Last().Cast(), refMap, false) as OpenElementId);
        par.Add(boottomSteel);

        return true;
    }

    #endregion
}
