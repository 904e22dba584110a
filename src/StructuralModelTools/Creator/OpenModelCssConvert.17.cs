/*
 * Fills an already created open-model cross-section parameter object from a structural-model
 * cross-section, for two composite beam kinds. Each converter casts both inputs and leaves ooObj
 * untouched when either cast fails. Otherwise it sets the name, the alias and the section type,
 * and takes the section material from the first component. It then appends numeric parameters,
 * each labelled by a description looked up from a KeyField key, and reads their values from the
 * first and last components. The last entry references the last component's material. Both
 * converters return true on every path that finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.OpenModel;
using GALVENO.StructModel.Libraries.CrossSection;
using CM = SyneLin.OpenModel.CrossSection;
using Sentry;
using CI.Geometry2D;
using Point2D = CI.Geometry2D.Point2D;
using Vector2D = CI.Geometry2D.Vector2D;
using StructuralModelTools.Creator;


namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Handles a section whose first component is a Rectangle2D and whose last is a
        /// ShapeTAssym. The return value is true both when the section is filled and when a cast
        /// fails, so a caller cannot tell the two apart. First and Last throw
        /// InvalidOperationException on an empty component collection, so at least one component is
        /// required.
        /// </summary>
        private static bool ConvertCompositeBeamRT(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            GALVENO.StructModel.Libraries.CrossSection.CrossSection? cs = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            CM.CrossSectionParameter? cpbCs = ooObj as CM.CrossSectionParameter;
            if (cs == null || cpbCs == null)
                return true;
            
            CM.CrossSectionParameter csp = cpbCs;
            csp.Name = OpenModelId.GetOpenModelLocalName(cs);
            csp.Alias = cs.GetAlias();
            csp.CrossSectionCSType = CM.CrossSectionType.CompositeBeamRT;
            // The top-level Material comes from the first component only. The `as` cast yields
            // null when the reference returned for that material is not an OpenElementId.
            csp.Material = new ReferenceElement(creator.GetOpenModelReference(cs.CssComponents.First().Material, refMap, false) as OpenElementId);
            // The rectangle supplies the first two parameter values, and the T shape supplies the
            // next five.
            Rectangle2D? recTop = cs.CssComponents.First() as Rectangle2D;
            ShapeTAssym? shpB = cs.CssComponents.Last() as ShapeTAssym;
            
            // Entries are appended to whatever the collection already holds, in a fixed order:
            // rectangle Width and Height, then b1, b2, l, h1r and h2r, then the material
            // reference.
            var lstCso = csp.Parameters; //CrossSectionParameter
            CM.ParameterDouble csoPd = new CM.ParameterDouble();
            // Each alias is the description OldValueHelper returns for a KeyField key. The key,
            // not the local variable name, is what labels the value in the output.
            csoPd.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48929);
            csoPd.Value = recTop.Width;
            lstCso.Add(csoPd);

            CM.ParameterDouble h = new CM.ParameterDouble();
            h.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48934);
            h.Value = recTop.Height;
            lstCso.Add(h);

            CM.ParameterDouble ad = new CM.ParameterDouble();
            ad.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48977);
            ad.Value = shpB.b1;
            lstCso.Add(ad);

            CM.ParameterDouble b = new CM.ParameterDouble();
            b.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48982);
            b.Value = shpB.b2;
            lstCso.Add(b);

            CM.ParameterDouble cd = new CM.ParameterDouble();
            cd.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48359);
            cd.Value = shpB.l;
            lstCso.Add(cd);

            CM.ParameterDouble c = new CM.ParameterDouble();
            c.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48960);
            c.Value = shpB.h1r;
            lstCso.Add(c);

            CM.ParameterDouble e = new CM.ParameterDouble();
            e.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48972);
            e.Value = shpB.h2r;
            lstCso.Add(e);

            CM.ParameterReferenceElement f = new CM.ParameterReferenceElement();
            f.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49175);
            // The final entry is a reference rather than a number. It resolves the last
            // component's material through the same creator and refMap lookup used for the section
            // material.
            f.Value = new ReferenceElement(creator.GetOpenModelReference(cs.CssComponents.Last().Material, refMap, false) as OpenElementId);
            lstCso.Add(f);

            return true;
        }


        /// <summary>
        /// Follows the same steps as ConvertCompositeBeamRT, but the first component is a
        /// BeamShapeIHaunchChamfer and the last is a Rectangle2D. The section type is set to
        /// CompositeBeamShapeChamf.
        /// </summary>
        private static bool ConvertCompositeBeamShapeChamf(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            GALVENO.StructModel.Libraries.CrossSection.CrossSection? cs = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            CM.CrossSectionParameter? cpbCs = ooObj as CM.CrossSectionParameter;
            if (cs == null || cpbCs == null)
                return true;

            CM.CrossSectionParameter csp = cpbCs;
            csp.Name = OpenModelId.GetOpenModelLocalName(cs);
            csp.Alias = cs.GetAlias();
            csp.CrossSectionCSType = CM.CrossSectionType.CompositeBeamShapeChamf;
            csp.Material = new ReferenceElement(creator.GetOpenModelReference(cs.CssComponents.First().Material, refMap, false) as OpenElementId);

            // The names recTop and shpB are reused from ConvertCompositeBeamRT with other types:
            // here recTop is the haunch shape and shpB is the rectangle.
            BeamShapeIHaunchChamfer? recTop = cs.CssComponents.First() as BeamShapeIHaunchChamfer;
            Rectangle2D? shpB = cs.CssComponents.Last() as Rectangle2D;

            var lstCso = csp.Parameters; //CrossSectionParameter
            // The haunch fields are appended in this order: h1, h2, b3, h3, c1, b, l, h2r and c2.
            // The rectangle's Width and Height follow, then a fixed value and the material
            // reference.
            CM.ParameterDouble h1 = new CM.ParameterDouble();
            h1.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49034);
            h1.Value = recTop.h1;
            lstCso.Add(h1);

            CM.ParameterDouble h2 = new CM.ParameterDouble();
            h2.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49050);
            h2.Value = recTop.h2;
            lstCso.Add(h2);

            CM.ParameterDouble b3 = new CM.ParameterDouble();
            b3.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49013);
            b3.Value = recTop.b3;
            lstCso.Add(b3);

            CM.ParameterDouble h3 = new CM.ParameterDouble();
            // Keys such as P48929 and P48934 also appear in ConvertCompositeBeamRT, where they
            // label the rectangle's Width and Height instead of h3 and b.
            h3.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48929);
            h3.Value = recTop.h3;
            lstCso.Add(h3);

            CM.ParameterDouble c1 = new CM.ParameterDouble();
            c1.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49141);
            c1.Value = recTop.c1;
            lstCso.Add(c1);


            CM.ParameterDouble b = new CM.ParameterDouble();
            b.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48934);
            b.Value = recTop.b;
            lstCso.Add(b);

            CM.ParameterDouble l = new CM.ParameterDouble();
            l.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49057);
            l.Value = recTop.l;
            lstCso.Add(l);

            CM.ParameterDouble h2r = new CM.ParameterDouble();
            h2r.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49098);
            h2r.Value = recTop.h2r;
            lstCso.Add(h2r);

            CM.ParameterDouble c2 = new CM.ParameterDouble();
            c2.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49066);
            c2.Value = recTop.c2;
            lstCso.Add(c2);

            CM.ParameterDouble a = new CM.ParameterDouble();
            a.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48977);
            a.Value = shpB.Width;
            lstCso.Add(a);

            CM.ParameterDouble a1 = new CM.ParameterDouble();
            a1.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48982);
            a1.Value = shpB.Height;
            lstCso.Add(a1);

            CM.ParameterDouble a2 = new CM.ParameterDouble();
            a2.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P48359);
            // The value is the literal 0.250 on every call; no field of either component feeds it.
            a2.Value = 0.250;
            lstCso.Add(a2);

            // As in ConvertCompositeBeamRT, the final entry references the last component's
            // material, which here is the rectangle's.
            CM.ParameterReferenceElement k = new CM.ParameterReferenceElement();
            k.Alias = GALVENO.UI.Common.SDL.OldValueHelper.GetDescriptionOLD(GALVENO.UI.Common.SDL.KeyField.P49175);
            k.Value = new ReferenceElement(creator.GetOpenModelReference(cs.CssComponents.Last().Material, refMap, false) as OpenElementId);
            lstCso.Add(k);

            return true;
        }


    }

}
