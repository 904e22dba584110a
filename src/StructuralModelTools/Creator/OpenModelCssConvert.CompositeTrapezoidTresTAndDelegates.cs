/*
 * Fills an OpenModel CrossSectionParameter from a composite cross-section in two shapes: a
 * trapezoid with a slab, and a T with a slab. Each converter checks the types of both objects and
 * copies the name and description. It sets the type tag and resolves the first component's
 * material through creator.GetOpenModelReference and refMap. It then appends named parameters:
 * doubles read from the first component's geometry and from the last component's rectangle, and
 * finally the last component's material as a reference. The three delegate types share the
 * converters' signature.
 */
using CI.BasicTypes;
using CI.Loading;
using CI.Material;
using CI.ProjectData;
using CI.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;
using CrossSectionParameter = SyneLin.OpenModel.CrossSection.CrossSectionParameter;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using CI.Geometry2D;
using CI.DataModel;
using CI.StructuralElements;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
	internal static partial class OpenModelCssConvert
	{
		private static bool ConvertCompositeBeamTrapezoid(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			// If either object has the wrong type, the method returns true without writing to
			// parameter, so the caller sees the same result as a successful conversion.
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection sMObject) || !(ooObj is CrossSectionParameter parameter))
			{
				return true;
			}

			parameter.Name = sMObject.Name;
			parameter.Description = sMObject.Description;
			parameter.CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.CompositeBeamTrapezoid;
			// First() throws on an empty Components. The first component supplies the main
			// material and shape, and the last supplies the slab. With a single component, First
			// and Last are the same element.
			parameter.Material = new SyneLin.OpenModel.ReferenceElement(creator.GetOpenModelReference(sMObject.Components.First().Material, refMap, false) as SyneLin.OpenModel.OpenElementId);
			// The as casts give null when the geometry has a different type, and reading its
			// properties below then throws.
			var trapezoidComponent = sMObject.Components.First().Geometry as Trapezoid1;
			var slabComponent = sMObject.Components.Last().Geometry as Rectangle2D;

			var tbParameters = parameter.Parameters;
			var h_t1 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			h_t1.Name = "h_t1";
			// The trapezoid's letters do not follow the parameter names: A=300, B=200, C=150 gives
			// h_t1=200, b_t1=150, b_t2=300.
			h_t1.Value = trapezoidComponent.B;
			tbParameters.Add(h_t1);
			var b_t1 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			b_t1.Name = "b_t1";
			b_t1.Value = trapezoidComponent.C;
			tbParameters.Add(b_t1);
			var b_t2 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			b_t2.Name = "b_t2";
			b_t2.Value = trapezoidComponent.A;
			tbParameters.Add(b_t2);
			var h_c = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			h_c.Name = "h_c";
			// For the slab rectangle, B becomes the height h_c and A becomes the width b_c.
			h_c.Value = slabComponent.B;
			tbParameters.Add(h_c);
			var b_c = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			b_c.Name = "b_c";
			b_c.Value = slabComponent.A;
			tbParameters.Add(b_c);
			var a = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			a.Name = "a";
			// "a" is always written as 0 and is not taken from either geometry.
			a.Value = 0d;
			tbParameters.Add(a);
			// The slab material is resolved like the main material, with false as the third
			// argument, but from the last component.
			var material_c = new SyneLin.OpenModel.CrossSection.ParameterReferenceElement();
			material_c.Name = "material_c";
			material_c.Value = new SyneLin.OpenModel.ReferenceElement(creator.GetOpenModelReference(sMObject.Components.Last().Material, refMap, false) as SyneLin.OpenModel.OpenElementId);
			tbParameters.Add(material_c);
			return true;
		}

		/// <summary>
		/// Follows the same steps as the trapezoid converter, but reads a ShapeTBase: H, TW, BF, TF
		/// and Offset map to h_t, tw_t, b_t, tf_t and a_hance.
		/// </summary>
		private static bool ConvertCompositeBeamTresT(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection sMObject) || !(ooObj is CrossSectionParameter parameter))
			{
				return true;
			}

			parameter.Name = sMObject.Name;
			parameter.Description = sMObject.Description;
			parameter.CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.CompositeBeamTresT;
			parameter.Material = new SyneLin.OpenModel.ReferenceElement(creator.GetOpenModelReference(sMObject.Components.First().Material, refMap, false) as SyneLin.OpenModel.OpenElementId);
			var tComponent = sMObject.Components.First().Geometry as ShapeTBase;
			var slabComponent = sMObject.Components.Last().Geometry as Rectangle2D;

			var tbParameters = parameter.Parameters;
			var h_t = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			h_t.Name = "h_t";
			h_t.Value = tComponent.H;
			tbParameters.Add(h_t);
			var tw_t = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			tw_t.Name = "tw_t";
			tw_t.Value = tComponent.TW;
			tbParameters.Add(tw_t);
			var b_t = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			b_t.Name = "b_t";
			b_t.Value = tComponent.BF;
			tbParameters.Add(b_t);
			var tf_t = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			tf_t.Name = "tf_t";
			tf_t.Value = tComponent.TF;
			tbParameters.Add(tf_t);
			var a_hance = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			a_hance.Name = "a_hance";
			a_hance.Value = tComponent.Offset;
			tbParameters.Add(a_hance);
			var bc = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			// The width parameter here is named "bc" without an underscore, while the height is
			// "h_c". Any reader must match these exact strings.
			bc.Name = "bc";
			bc.Value = slabComponent.A;
			tbParameters.Add(bc);
			var hc = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			hc.Name = "h_c";
			hc.Value = slabComponent.B;
			tbParameters.Add(hc);
			var material = new SyneLin.OpenModel.CrossSection.ParameterReferenceElement();
			material.Name = "material_c";
			material.Value = new SyneLin.OpenModel.ReferenceElement(creator.GetOpenModelReference(sMObject.Components.Last().Material, refMap, false) as SyneLin.OpenModel.OpenElementId);
			tbParameters.Add(material);
			return true;
		}

		/// <summary>
		/// All three delegate types take the same five arguments as the converters above and return
		/// bool, so either converter fits any of them.
		/// </summary>
		private delegate bool UserConversionCssFunc(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap);
		private delegate bool UserConversionCssCompositeFunc(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap);
		private delegate bool UserConversionCssBaseFunc(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap);
	}
}
