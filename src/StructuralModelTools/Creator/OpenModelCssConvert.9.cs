/*
 * Fills an OpenModel CrossSectionParameter from a structural-model cross-section whose first
 * component holds BeamShapeIrevDegen or BeamShapeIrevDegenAdd geometry. Both converters share one
 * signature and run the same steps: copy the symmetry flags, resolve the material reference
 * through the creator and refMap, set the cross-section type, then append named double parameters
 * in a fixed order. The openModel argument is not read by either method.
 */
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.BIM.Common.Declaration;
using StructuralModelTools.Mapping;

using AnalysisModel;

using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace StructuralModelTools.Creator
{
	internal static partial class OpenModelCssConvert
	{
		
		/// <summary>
		/// Appends seven parameters: Bottom, BottomTop, Top, TopTop, WebThk, Width and WebHeight,
		/// in that order.
		/// </summary>
		private static bool ConvertBeamShapeIrevDegen(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
		{
			// Both pattern matches must succeed. Otherwise the method returns true without
			// touching ooObj, so a type mismatch is still reported as success.
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection smCrossSection) || !(ooObj is CrossSectionParameter parameterParent))
				return true;

			// The symmetry flags are copied as they are; no check is made against the geometry.
			parameterParent.IsSymmetricY = smCrossSection.IsSymmetricY;
			parameterParent.IsSymmetricZ = smCrossSection.IsSymmetricZ;
			// Material and geometry come only from the first component, and First() throws if
			// Components has no items. If GetOpenModelReference returns something other than an OpenElementId,
			// the "as" cast hands null to the ReferenceElement.
			parameterParent.Material = new ReferenceElement(creator.
				GetOpenModelReference(smCrossSection.Components.Items.First().Material, refMap, isMandatory: false) as OpenElementId);
			// If the first component's geometry is not a BeamShapeIrevDegen, the as cast gives
			// null and the read of Bottom below throws a NullReferenceException.
			var ooPart = smCrossSection.Components.Items.First().Geometry as CI.Geometry2D.BeamShapeIrevDegen;
			parameterParent.CrossSectionType = CrossSectionType.BeamShapeIrevDegen;
			var par00 = parameterParent.Parameters;
			var par01 = new ParameterDouble();
			// Each parameter name comes from StringMapper by a numeric key. A quantity uses the
			// same key in both converters, for example 49034 for Bottom and 49057 for Width.
			par01.Name = StringMapper.stringFromReference(49034);
			par01.Value = ooPart.Bottom;
			// Add appends to whatever the Parameters list already holds, so the order of these
			// blocks sets the order of the entries.
			par00.Add(par01);
			var par02 = parameterParent.Parameters;
			var par03 = new ParameterDouble();
			par03.Name = StringMapper.stringFromReference(48929);
			par03.Value = ooPart.BottomTop;
			par02.Add(par03);
			var par04 = parameterParent.Parameters;
			var par05 = new ParameterDouble();
			par05.Name = StringMapper.stringFromReference(49050);
			par05.Value = ooPart.Top;
			par04.Add(par05);
			var par06 = parameterParent.Parameters;
			var par07 = new ParameterDouble();
			par07.Name = StringMapper.stringFromReference(49013);
			par07.Value = ooPart.TopTop;
			par06.Add(par07);
			var par08 = parameterParent.Parameters;
			var par09 = new ParameterDouble();
			par09.Name = StringMapper.stringFromReference(30520);
			par09.Value = ooPart.WebThk;
			par08.Add(par09);
			var par10 = parameterParent.Parameters;
			var par11 = new ParameterDouble();
			par11.Name = StringMapper.stringFromReference(49057);
			par11.Value = ooPart.Width;
			par10.Add(par11);
			var par12 = parameterParent.Parameters;
			var par13 = new ParameterDouble();
			par13.Name = StringMapper.stringFromReference(49066);
			par13.Value = ooPart.WebHeight;
			par12.Add(par13);

			// true is returned once all seven parameters have been appended.
			return true;
		}
		/// <summary>
		/// Follows the same steps as ConvertBeamShapeIrevDegen but appends ten parameters. It adds
		/// Left, Right, LeftHeight and RightHeight and leaves out WebThk and WebHeight.
		/// </summary>
		private static bool ConvertBeamShapeIrevDegenAdd(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection smCrossSection) || !(ooObj is CrossSectionParameter parameterParent))
				return true;

			parameterParent.IsSymmetricY = smCrossSection.IsSymmetricY;
			parameterParent.IsSymmetricZ = smCrossSection.IsSymmetricZ;
			parameterParent.Material = new ReferenceElement(creator.
				GetOpenModelReference(smCrossSection.Components.Items.First().Material, refMap, isMandatory: false) as OpenElementId);
			// The geometry is cast to BeamShapeIrevDegenAdd, so any other geometry type leaves
			// ooPart null and the first property read throws.
			var ooPart = smCrossSection.Components.Items.First().Geometry as CI.Geometry2D.BeamShapeIrevDegenAdd;
			parameterParent.CrossSectionType = CrossSectionType.BeamShapeIrevDegenAdd;
			var par00 = parameterParent.Parameters;
			var par01 = new ParameterDouble();
			par01.Name = StringMapper.stringFromReference(49034);
			par01.Value = ooPart.Bottom;
			par00.Add(par01);
			var par02 = parameterParent.Parameters;
			var par03 = new ParameterDouble();
			par03.Name = StringMapper.stringFromReference(48929);
			par03.Value = ooPart.BottomTop;
			par02.Add(par03);
			var par04 = parameterParent.Parameters;
			var par05 = new ParameterDouble();
			par05.Name = StringMapper.stringFromReference(49050);
			par05.Value = ooPart.Top;
			par04.Add(par05);
			var par06 = parameterParent.Parameters;
			var par07 = new ParameterDouble();
			par07.Name = StringMapper.stringFromReference(49013);
			par07.Value = ooPart.TopTop;
			par06.Add(par07);
			var par08 = parameterParent.Parameters;
			var par09 = new ParameterDouble();
			// Key 48934 appears only in this converter; here it names the Left value.
			par09.Name = StringMapper.stringFromReference(48934);
			par09.Value = ooPart.Left;
			par08.Add(par09);
			var par10 = parameterParent.Parameters;
			var par11 = new ParameterDouble();
			par11.Name = StringMapper.stringFromReference(49057);
			par11.Value = ooPart.Width;
			par10.Add(par11);
			var par12 = parameterParent.Parameters;
			var par13 = new ParameterDouble();
			par13.Name = StringMapper.stringFromReference(48977);
			par13.Value = ooPart.Right;
			par12.Add(par13);
			var par14 = parameterParent.Parameters;
			var par15 = new ParameterDouble();
			par15.Name = StringMapper.stringFromReference(48982);
			par15.Value = ooPart.LeftHeight;
			par14.Add(par15);
			var par16 = parameterParent.Parameters;
			var par17 = new ParameterDouble();
			// RightHeight is the last parameter appended, so consumers that read by position find
			// it at index nine of the entries this method adds.
			par17.Name = StringMapper.stringFromReference(48359);
			par17.Value = ooPart.RightHeight;
			par16.Add(par17);

			// true is returned after all ten parameters have been appended.
			return true;
		}
	}
}
