namespace StructuralModelTools.Creator
{
	using SyneLin.OpenModel;
	using CI.DataModel;
	using System.Collections.Generic;
	using SyneLin.OpenModel.CrossSection;
	using Singletons;
	static partial class OpenModelCssConvert
	{
		private static bool ConvertCrossSectionWeldedI(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
		{
			var sp = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedI;
			var op = ooObj as CrossSectionParameter;
			// If either cast fails, the method returns true without changing the target, which is
			// the same result as a completed conversion.
			if (sp == null || op == null) return true;
			op.Name = sp.Name;
			op.CrossSectionRotation = sp.CrossSectionRotation;
			op.CrossSectionType = CrossSectionType.Iw;
			// The material is looked up in refMap through the creator, and the cast gives null
			// whenever the returned reference is not an OpenElementId.
			op.Material = new ReferenceElement(creator.GetOpenModelReference(sp.Material, refMap, false) as OpenElementId);
			// Parameters are appended rather than replaced, so any entries already in the list
			// stay ahead of these ones.
			var op_par2 = new ParameterDouble();
			op_par2.Name = ParameterKeys.Get(48893);
			op_par2.Value = sp.TopFlangeWidth;
			op.Parameters.Add(op_par2);
			var op_par3 = new ParameterDouble();
			op_par3.Name = ParameterKeys.Get(49409);
			op_par3.Value = sp.WebThick;
			op.Parameters.Add(op_par3);
			var op_par4 = new ParameterDouble();
			op_par4.Name = ParameterKeys.Get(48494);
			op_par4.Value = sp.Height;
			op.Parameters.Add(op_par4);
			var op_par5 = new ParameterDouble();
			op_par5.Name = ParameterKeys.Get(48427);
			op_par5.Value = sp.TopFlangeThick;
			op.Parameters.Add(op_par5);
			return true;
		}
		
		/// <summary>
		/// The asymmetric variant adds bottom flange width and thickness, for six dimensions in
		/// total, with the bottom flange values appended last.
		/// </summary>
		private static bool ConvertCrossSectionWeldedIAsym(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
		{
			var sp = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym;
			var op = ooObj as CrossSectionParameter;
			if (sp == null || op == null) return true;
			op.Name = sp.Name;
			op.CrossSectionRotation = sp.CrossSectionRotation;
			op.CrossSectionType = CrossSectionType.Iwn;
			op.Material = new ReferenceElement(creator.GetOpenModelReference(sp.Material, refMap, false) as OpenElementId);
			var op_par2 = new ParameterDouble();
			op_par2.Name = ParameterKeys.Get(48664);
			op_par2.Value = sp.TopFlangeWidth;
			op.Parameters.Add(op_par2);
			var op_par3 = new ParameterDouble();
			op_par3.Name = ParameterKeys.Get(48573);
			op_par3.Value = sp.TopFlangeThick;
			op.Parameters.Add(op_par3);
			var op_par4 = new ParameterDouble();
			op_par4.Name = ParameterKeys.Get(49409);
			op_par4.Value = sp.WebThick;
			op.Parameters.Add(op_par4);
			var op_par5 = new ParameterDouble();
			op_par5.Name = ParameterKeys.Get(48494);
			op_par5.Value = sp.Height;
			op.Parameters.Add(op_par5);
			var op_par6 = new ParameterDouble();
			op_par6.Name = ParameterKeys.Get(48623);
			op_par6.Value = sp.BottomFlangeWidth;
			op.Parameters.Add(op_par6);
			var op_par7 = new ParameterDouble();
			op_par7.Name = ParameterKeys.Get(48530);
			op_par7.Value = sp.BottomFlangeThick;
			op.Parameters.Add(op_par7);
			return true;
		}
		
		private static bool ConvertCrossSectionWeldedT(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
		{
			var sp = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedT;
			var op = ooObj as CrossSectionParameter;
			if (sp == null || op == null) return true;
			op.Name = sp.Name;
			op.CrossSectionRotation = sp.CrossSectionRotation;
			op.CrossSectionType = CrossSectionType.Tw;
			op.Material = new ReferenceElement(creator.GetOpenModelReference(sp.Material, refMap, false) as OpenElementId);
			var op_par2 = new ParameterDouble();
			op_par2.Name = ParameterKeys.Get(48893);
			op_par2.Value = sp.TopFlangeWidth;
			op.Parameters.Add(op_par2);
			var op_par3 = new ParameterDouble();
			op_par3.Name = ParameterKeys.Get(49409);
			op_par3.Value = sp.WebThick;
			op.Parameters.Add(op_par3);
			var op_par4 = new ParameterDouble();
			op_par4.Name = ParameterKeys.Get(48494);
			op_par4.Value = sp.Height;
			op.Parameters.Add(op_par4);
			var op_par5 = new ParameterDouble();
			op_par5.Name = ParameterKeys.Get(48427);
			op_par5.Value = sp.TopFlangeThick;
			op.Parameters.Add(op_par5);
			return true;
		}
	}
}
