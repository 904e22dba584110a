/*
 * Builds the open-model parameter set for a composite section: a steel I-beam with an asymmetric
 * haunch chamfer topped by an asymmetric T-shaped concrete slab. The method copies name and id,
 * sets the composite-beam type and links the first component's material. It then appends one named
 * double per beam and slab dimension, and ends with a reference to the last component's material.
 * Both material references go through the creator's reference lookup with the shared refMap.
 * Entries are appended to the target's existing parameter list, which is not cleared first.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using Singletons;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

namespace StructuralModelTools.Creator {
  internal static partial class OpenModelCssConvert {
    private static bool ConvertCompositeBeamShapeITAssym(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap) {
      // If either object has another type, nothing on param is changed and the method still
      // reports true.
      if (smObj is not CrossSection cs || ooObj is not CrossSectionParameter param)
        return true;

      param.Name = cs.Name;
      param.Id = cs.Id;
      param.CrossSectionType = CrossSectionType.CompositeBeam;
      // The first component is taken as the steel part. First() throws if the component list is
      // empty, and the as cast leaves the reference empty when the lookup returns something other
      // than an OpenElementId.
      param.Material = new ReferenceElement(creator.GetOpenModelReference(cs.CrossSectionComponent.Components.First().Material, refMap, false) as OpenElementId);
      // The beam is read from the first component and the slab from the last. With a single
      // component, both casts look at the same shape, and an as cast gives null when the shape has
      // another type.
      BeamShapeIHaunchChamferAssym beam = cs.CrossSectionComponent.Components.First().Shape as BeamShapeIHaunchChamferAssym;
      ShapeTAssym concSlab = cs.CrossSectionComponent.Components.Last().Shape as ShapeTAssym;

      // Every block below adds to this same list, so the entries appear in the order of the
      // blocks. Each entry name comes from ParameterKeys.Create2 with a fixed number.
      List<Parameter> parameters = param.Parameters;
      ParameterDouble pH0Slab = new ParameterDouble();
      pH0Slab.Name = ParameterKeys.Create2(49034);
      pH0Slab.Value = beam.H0;
      parameters.Add(pH0Slab);
      List<Parameter> parameters1 = param.Parameters;
      ParameterDouble pH1SlabLeft = new ParameterDouble();
      pH1SlabLeft.Name = ParameterKeys.Create2(49050);
      pH1SlabLeft.Value = beam.H1Left;
      parameters1.Add(pH1SlabLeft);
      List<Parameter> parameters2 = param.Parameters;
      ParameterDouble pB0Slab = new ParameterDouble();
      pB0Slab.Name = ParameterKeys.Create2(49013);
      pB0Slab.Value = beam.B0Left;
      parameters2.Add(pB0Slab);
      List<Parameter> parameters3 = param.Parameters;
      ParameterDouble pH1SlabRight = new ParameterDouble();
      pH1SlabRight.Name = ParameterKeys.Create2(48929);
      pH1SlabRight.Value = beam.H1Right;
      parameters3.Add(pH1SlabRight);
      List<Parameter> parameters4 = param.Parameters;
      ParameterDouble pB0SlabRight = new ParameterDouble();
      pB0SlabRight.Name = ParameterKeys.Create2(48934);
      pB0SlabRight.Value = beam.B0Right;
      parameters4.Add(pB0SlabRight);
      List<Parameter> parameters5 = param.Parameters;
      ParameterDouble parameterDouble1 = new ParameterDouble();
      parameterDouble1.Name = ParameterKeys.Create2(49057);
      // ShapeDescription is written as a double, like the sizes around it.
      parameterDouble1.Value = beam.ShapeDescription;
      parameters5.Add(parameterDouble1);
      List<Parameter> parameters6 = param.Parameters;
      ParameterDouble parameterDouble2 = new ParameterDouble();
      parameterDouble2.Name = ParameterKeys.Create2(49098);
      parameterDouble2.Value = beam.HaunchChamferVSize;
      parameters6.Add(parameterDouble2);
      List<Parameter> parameters7 = param.Parameters;
      ParameterDouble parameterDouble3 = new ParameterDouble();
      parameterDouble3.Name = ParameterKeys.Create2(49148);
      parameterDouble3.Value = beam.HaunchChamferHSize;
      parameters7.Add(parameterDouble3);
      List<Parameter> parameters8 = param.Parameters;
      ParameterDouble parameterDouble4 = new ParameterDouble();
      parameterDouble4.Name = ParameterKeys.Create2(49157);
      parameterDouble4.Value = beam.B1Left;
      parameters8.Add(parameterDouble4);
      List<Parameter> parameters9 = param.Parameters;
      ParameterDouble parameterDouble5 = new ParameterDouble();
      parameterDouble5.Name = ParameterKeys.Create2(49141);
      parameterDouble5.Value = beam.B2Left;
      parameters9.Add(parameterDouble5);
      List<Parameter> parameters11 = param.Parameters;
      ParameterDouble parameterDouble7 = new ParameterDouble();
      parameterDouble7.Name = ParameterKeys.Create2(48977);
      // From here on the values come from the slab shape rather than the beam.
      parameterDouble7.Value = concSlab.H2Left;
      parameters11.Add(parameterDouble7);
      List<Parameter> parameters12 = param.Parameters;
      ParameterDouble parameterDouble8 = new ParameterDouble();
      parameterDouble8.Name = ParameterKeys.Create2(48982);
      parameterDouble8.Value = concSlab.H2Right;
      parameters12.Add(parameterDouble8);
      List<Parameter> parameters13 = param.Parameters;
      ParameterDouble parameterDouble9 = new ParameterDouble();
      parameterDouble9.Name = ParameterKeys.Create2(48359);
      parameterDouble9.Value = concSlab.InclinationTop;
      parameters13.Add(parameterDouble9);
      List<Parameter> parameters19 = param.Parameters;
      ParameterDouble parameterDouble15 = new ParameterDouble();
      parameterDouble15.Name = ParameterKeys.Create2(48972);
      // This is not a stored slab value but the difference of two heights. For example, H1Left
      // 0.25 and H2Left 0.20 give 0.05.
      parameterDouble15.Value = concSlab.H1Left - concSlab.H2Left;
      parameters19.Add(parameterDouble15);
      List<Parameter> parameters21 = param.Parameters;
      ParameterDouble parameterDouble17 = new ParameterDouble();
      parameterDouble17.Name = ParameterKeys.Create2(48960);
      parameterDouble17.Value = concSlab.B1;
      parameters21.Add(parameterDouble17);
      List<Parameter> parameters22 = param.Parameters;
      // The last entry is a reference, not a double, so it uses ParameterReferenceElement.
      ParameterReferenceElement referenceElementParameter = new ParameterReferenceElement();
      referenceElementParameter.Name = ParameterKeys.Create2(49175);
      // The slab material is resolved the same way as the beam material, but from the last
      // component.
      referenceElementParameter.Value = new ReferenceElement(creator.GetOpenModelReference(cs.CrossSectionComponent.Components.Last().Material, refMap, false) as OpenElementId);
      parameters22.Add(referenceElementParameter);

      // The result is true whether or not anything was converted.
      return true;
    }
  }
}
