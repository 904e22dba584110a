/*
 * Converts a structural-model composite cross-section into an open-model cross-section parameter
 * object of the asymmetric chamfered composite beam type. The source's component list supplies two
 * parts: the first component is read as an asymmetric haunched chamfered I-beam shape and the last
 * as a rectangle. Dimensions read from these shapes become keyed double parameters appended to the
 * target's parameter collection. The open elements that match the first and last components are
 * looked up through the creator and refMap and stored as references.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using System.Collections.Generic;
using System.Linq;
using Singletons;

#nullable enable

namespace StructuralModelTools.Creator
{
  using CI.DataModel;
  using CI.Geometry2D;

  internal static partial class OpenModelCssConvert
  {
    /// <summary>
    /// Converts CssCompositeBeam of ShapeChamfAssym type.
    /// </summary>
    /// <param name="ooObj">crossSection</param>
    private static bool ConvertCompositeBeamShapeChamfAssym(
      OpenModelCreator creator,
      object ooObj,
      object smObj,
      OpenModel openModel,
      Dictionary<IModelItem, OpenElementId> refMap)
    {
      // Mismatched argument types are skipped, not reported: the method still returns true and
      // leaves ooCss unchanged.
      if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection smCss 
        && ooObj is CrossSectionParameter ooCss))
        return true;

      ParameterNameSetter.Assign(ooCss, InstanceHolder882.ConvertToOpenModel(smCss));
      StaticHolder0382.Assign(ooCss, InstanceHolder0828.ConvertToOpenModel(smCss));
      // The type is fixed to the composite chamfered asymmetric beam, whatever values were copied
      // just above.
      Holder0632.Assign(ooCss, CrossSectionType.CompositeBeamShapeChamfAsym);

      // The element reference comes from the first component. The component list is fetched again
      // at each use, and First() throws InvalidOperationException if it is empty.
      BriskVault.Assign(ooCss,
        SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(((IEnumerable<ICssComponent>)ProtectedHolder061.Read(ProtectedHolder013.GetComponents(smCss))).First()), refMap, false) as OpenElementId));

      // With "as", a first component of another shape type yields null here instead of throwing.
      var css = InstanceHolder1392.AsBeamShape(((IEnumerable<ICssComponent>)ProtectedHolder061.Read(ProtectedHolder013.GetComponents(smCss))).First()) as BeamShapeIHaunchChamferAssym;
      // With only one component, Last() returns the same component as First(), so the cast to
      // Rectangle2D would then apply to the beam shape.
      var rectCss = InstanceHolder1392.AsBeamShape(((IEnumerable<ICssComponent>)ProtectedHolder061.Read(ProtectedHolder013.GetComponents(smCss))).Last()) as Rectangle2D;

      // Every parameter below follows the same four steps: create it, set its key, set its value,
      // and append it to this collection.
      var ps = SingletonHolder0277.GetParameters(ooCss);
      var h = new ParameterDouble();
      SingletonHolder14.Assign(h, ParameterKeys.Create2(49034));
      Holder1153.Assign(h, Holder132.Read(css));
      InstanceHolder232.Add(ps, h);

      var bf = new ParameterDouble();
      SingletonHolder14.Assign(bf, ParameterKeys.Create2(49050));
      Holder1153.Assign(bf, Holder1284.Read(css));
      InstanceHolder232.Add(ps, bf);

      var bft = new ParameterDouble();
      SingletonHolder14.Assign(bft, ParameterKeys.Create2(49013));
      Holder1153.Assign(bft, InstanceHolder02610.Read(css));
      InstanceHolder232.Add(ps, bft);
      
      var tf = new ParameterDouble();
      SingletonHolder14.Assign(tf, ParameterKeys.Create2(48929));
      Holder1153.Assign(tf, SentinelHolder120.Read(css));
      InstanceHolder232.Add(ps, tf);

      var ts = new ParameterDouble();
      SingletonHolder14.Assign(ts, ParameterKeys.Create2(49141));
      Holder1153.Assign(ts, InstanceHolder103.Read(css));
      InstanceHolder232.Add(ps, ts);

      var aWeb = new ParameterDouble();
      SingletonHolder14.Assign(aWeb, ParameterKeys.Create2(48934));
      Holder1153.Assign(aWeb, SharedSlot061.Read(css));
      InstanceHolder232.Add(ps, aWeb);

      var aUp = new ParameterDouble();
      SingletonHolder14.Assign(aUp, ParameterKeys.Create2(49057));
      Holder1153.Assign(aUp, BeamTopOffsetReader.Read(css));
      InstanceHolder232.Add(ps, aUp);

      var r = new ParameterDouble();
      SingletonHolder14.Assign(r, ParameterKeys.Create2(49098));
      Holder1153.Assign(r, InstanceHolder0662.Read(css));
      InstanceHolder232.Add(ps, r);

      var aDown = new ParameterDouble();
      SingletonHolder14.Assign(aDown, ParameterKeys.Create2(49148));
      Holder1153.Assign(aDown, SentinelTwentySix.Read(css));
      InstanceHolder232.Add(ps, aDown);

      var r1 = new ParameterDouble();
      SingletonHolder14.Assign(r1, ParameterKeys.Create2(49157));
      Holder1153.Assign(r1, InstanceHolder572.Read(css));
      InstanceHolder232.Add(ps, r1);

      // The two rectangle parameters are read from the last component, not from the beam shape.
      var rectWidth = new ParameterDouble();
      SingletonHolder14.Assign(rectWidth, ParameterKeys.Create2(48977));
      Holder1153.Assign(rectWidth, ProtectedHolder040.Read(rectCss));
      InstanceHolder232.Add(ps, rectWidth);

      var rectHeight = new ParameterDouble();
      SingletonHolder14.Assign(rectHeight, ParameterKeys.Create2(48982));
      Holder1153.Assign(rectHeight, RectangleHeightReader.Read(rectCss));
      InstanceHolder232.Add(ps, rectHeight);

      var lim = new ParameterDouble();
      SingletonHolder14.Assign(lim, ParameterKeys.Create2(48359));
      // This value is a fixed constant; no field of the source section is read for it.
      Holder1153.Assign(lim, 0.25);
      InstanceHolder232.Add(ps, lim);

      //connectivity

      var cntFlange = new ParameterReferenceElement();
      SingletonHolder14.Assign(cntFlange, ParameterKeys.Create2(49175));
      // The connectivity reference is resolved from the last component, in the same way the
      // reference set earlier is resolved from the first. A result that is not an OpenElementId
      // becomes null.
      InstanceHolder0218.Assign(cntFlange,
         SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(((IEnumerable<ICssComponent>)ProtectedHolder061.Read(ProtectedHolder013.GetComponents(smCss))).Last()), refMap, false) as OpenElementId));
      InstanceHolder232.Add(ps, cntFlange);

      // True is returned on every path that gets through the type check without throwing.
      return true;
    }

  }
}
