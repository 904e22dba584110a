/*
 * Converts a structural-model cross-section into an OpenModel cross-section parameter object by
 * looking up a user conversion routine, and supplies two such routines for rolled angles and
 * rolled channels. UserConversionCss tries three lookup tables in turn: one keyed by the shape
 * type of the first component, one keyed by the joined type names of a two-component section, and,
 * for subclasses of CrossSection, one keyed by the runtime type. The angle and channel routines
 * copy class, name and material from the source. They then append either a single name-override
 * parameter or a set of geometric parameters read from the first component's shape. A false result
 * from the dispatchers means no registered routine matched.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using System;
using System.Collections.Generic;
using System.Linq;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

namespace StructuralModelTools.Creator
{
  internal static partial class OpenModelCssConvert
  {
    internal static bool UserConversionCss(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
    {
      #region CrossSection

      var cs = smObj as CrossSection;

      var typeSmObj = cs.GetType();

      // Only an object whose type is exactly CrossSection takes this branch; derived types skip
      // the base and composite lookups and go to the runtime-type table below. An exact
      // CrossSection that matches neither lookup falls through to return false without consulting
      // that table.
      if (typeSmObj == typeof(CrossSection))
      {
        // The base lookup runs before the composite one, so a routine registered for the first
        // component's shape type takes precedence even when the section has two components.
        if(UserConversionBaseCss(creator, ooObj, smObj, openModel, refMap))
        {
          return true;
        }

        //composite CS, length of list is 2
        if (cs.ShapeComponents.CssComponents.Count() == 2)
        {
          var t1 = cs.ShapeComponents.CssComponents.First().ToCss().GetType().Name;
          var t2 = cs.ShapeComponents.CssComponents.Last().ToCss().GetType().Name;

          // The key depends on component order: a CssSteelAngle followed by a CssSteelChannel
          // gives "CssSteelAngleCssSteelChannel", while the reverse order gives a different key
          // that may not be registered.
          string types = t1 + t2;

          if (userConversionsCompositeCss.TryGetValue(types, out UserConversionCssCompositeFunc userConvCss))
            return userConvCss(creator, ooObj, smObj, openModel, refMap);

        }
      }



      //Single CS
      else if (userConversionsCss.TryGetValue(typeSmObj, out UserConversionCssFunc userConv))
      {        
        // Keyed by the runtime subclass of CrossSection, so a routine must be registered for that
        // exact type; its base classes are not searched.
        return userConv(creator, ooObj, smObj, openModel, refMap);        
      }

      

      return false;
      #endregion
    }

    internal static bool UserConversionBaseCss(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
    {
      #region base CS from smObj      

      // Only the first shape component decides the routine; First() throws if the section has no
      // components.
      Type type = (smObj as CrossSection).ShapeComponents.CssComponents.First().ToCss().GetType();

      if (userConversionsBaseCss.TryGetValue(type, out UserConversionCssBaseFunc userConv))
      {                
        return userConv(creator, ooObj, smObj, openModel, refMap);
      }
      #endregion
      return false;
    }

    static bool ConvertCssSteelAngle(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
    {

      // When either object is not of the expected type, the method still returns true, so the
      // caller treats the item as handled although nothing was written.
      if ((!(smObj is CrossSection cSharp && ooObj is CrossSectionParameter cs)))
        return true;

      cs.CrossSectionClass = cSharp.CrossSectionClass;
      cs.Name = cSharp.Name;
      // Material comes from the first component only and is resolved through refMap; the as-cast
      // yields null when the returned reference is not an OpenElementId.
      cs.Material = new ReferenceElement(creator.GetOpenModelReference(cSharp.ShapeComponents.CssComponents.First().Material, refMap, false) as OpenElementId);

      cs.CrossSectionType = CrossSectionType.RolledAngle;

      // With an override set, the section is described by its name alone and no geometric
      // parameters are added.
      if(cSharp.CrossSectionOverride != null)
      {
        var rp = cs.Parameters;
        var psOver = new ParameterString();
        psOver.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssName);
        psOver.Value = cSharp.CrossSectionOverride;
        rp.Add(psOver);
      }
      else
      {
        // Geometry is read from the first component's shape taken as a steel angle; each value is
        // appended to the existing parameter list under its dialog parameter id.
        var cssHSS = cSharp.ShapeComponents.CssComponents.First().ToCss() as CI.Geometry2D.Shapes.Steel.CssSteelAngle;
        var rp = cs.Parameters;
        var psOverAlfa = new ParameterDouble();
        psOverAlfa.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartAlfa);
        psOverAlfa.Value = cssHSS.Alpha;
        rp.Add(psOverAlfa);

        var psOverSl = new ParameterDouble();
        psOverSl.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartSl);
        psOverSl.Value = cssHSS.LegLength;
        rp.Add(psOverSl);

        var psOverS1 = new ParameterDouble();
        psOverS1.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartS1);
        psOverS1.Value = cssHSS.S1;
        rp.Add(psOverS1);

        var psOverS2 = new ParameterDouble();
        psOverS2.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartS2);
        psOverS2.Value = cssHSS.S2;
        rp.Add(psOverS2);

        var psOverT = new ParameterDouble();
        psOverT.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartThickness);
        psOverT.Value = cssHSS.Thickness;
        rp.Add(psOverT);

        // The angle's Rotation value is stored under the reverse parameter id as a boolean flag.
        var psOverReverse = new ParameterBool();
        psOverReverse.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartReverse);
        psOverReverse.Value = cssHSS.Rotation;
        rp.Add(psOverReverse);
      }
      
      return true;
    }

    static bool ConvertCssSteelChannel(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
    {
      if ((!(smObj is CrossSection cSharp && ooObj is CrossSectionParameter cs)))
        return true;

      cs.CrossSectionClass = cSharp.CrossSectionClass;
      cs.Name = cSharp.Name;
      


      cs.Material = new ReferenceElement(creator.GetOpenModelReference(cSharp.ShapeComponents.CssComponents.First().Material, refMap, false) as OpenElementId);

      // Same flow as the angle routine, but the section is typed as a rolled U profile.
      cs.CrossSectionType = CrossSectionType.RolledU;

      if (cSharp.CrossSectionOverride != null)
      {
        var rp = cs.Parameters;
        var psOver = new ParameterString();
        psOver.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssName);
        psOver.Value = cSharp.CrossSectionOverride;
        rp.Add(psOver);
      }
      else
      {
        // The channel writes the same five values as the angle but no reverse flag, and it adds
        // web thickness and outer radius.
        var cssHSS = cSharp.ShapeComponents.CssComponents.First().ToCss() as CI.Geometry2D.Shapes.Steel.CssSteelChannel;
        var rp = cs.Parameters;
        var psOverAlfa = new ParameterDouble();
        psOverAlfa.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartAlfa);
        psOverAlfa.Value = cssHSS.Alpha;
        rp.Add(psOverAlfa);

        var psOverSl = new ParameterDouble();
        psOverSl.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartSl);
        psOverSl.Value = cssHSS.LegLength;
        rp.Add(psOverSl);

        var psOverS1 = new ParameterDouble();
        psOverS1.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartS1);
        psOverS1.Value = cssHSS.S1;
        rp.Add(psOverS1);

        var psOverS2 = new ParameterDouble();
        psOverS2.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartS2);
        psOverS2.Value = cssHSS.S2;
        rp.Add(psOverS2);

        var psOverT = new ParameterDouble();
        psOverT.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartThickness);
        psOverT.Value = cssHSS.Thickness;
        rp.Add(psOverT);

        var psOverWeb = new ParameterDouble();
        psOverWeb.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartWebThickness);
        psOverWeb.Value = cssHSS.WebThickness;
        rp.Add(psOverWeb);

        var psOverRadius1 = new ParameterDouble();
        // Radius1 is written under the first outer-radius parameter id; no other radius is
        // exported.
        psOverRadius1.ParameterId = OpenModelCssParametersHelper.GetParameterID(OpenModelCssParametersHelper.DlgPAR_CssPartRadiusOut1);
        psOverRadius1.Value = cssHSS.Radius1;
        rp.Add(psOverRadius1);
      }

      return true;
    }
  }
}
