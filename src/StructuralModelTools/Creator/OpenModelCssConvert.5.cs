/*
 * Converts several structural-model cross-section shapes into parametric open-model
 * cross-sections. Each converter receives a source object and a target object. It copies the name,
 * resolves the material of the first component through the creator and the shared reference map,
 * and sets a cross-section type code. It then appends named double parameters read from the first
 * component's geometry. The haunch-chamfer variant instead hands shape filling to
 * FillCrossSectionShape, and every converter returns true on each path shown.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry2D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using StructuralModelTools.Creator;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Class for conversion of cross-sections to the idea model
	/// </summary>
	internal static partial class OpenModelCssConvert
	{
		/// <summary>
		/// Maps a hollow circular shape to the tube type with two parameters. For example, a
		/// diameter of 0.1 and a wall of 0.005 yield D = 0.1 and T = 0.005, appended after any
		/// entries the list already holds.
		/// </summary>
		private static bool ConvertShapeOHollow(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			// A type mismatch is not reported as a failure: the method returns true and leaves the
			// target unchanged, so callers cannot tell a skipped conversion from a completed one.
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection aCss) ||
				!(ooObj is CrossSectionParameter crossSectionParameter))
				return true;

			crossSectionParameter.Name = aCss.Name;
			crossSectionParameter.Label = aCss.Label;

			// Only the first component's material is used, and First() throws if the component
			// collection is empty. The lookup result is cast with as, so anything other than an
			// OpenElementId becomes a null reference inside the ReferenceElement.
			crossSectionParameter.Material = new ReferenceElement(creator.GetOpenModelReference(aCss.Components.Instances.First().Material, refMap, false) as OpenElementId);

			// The as cast yields null when the first component holds a different geometry type,
			// and reading Diameter below would then throw a NullReferenceException.
			CI.Geometry2D.ShapeOHollow shapeOHollow = aCss.Components.Instances.First().Geometry as CI.Geometry2D.ShapeOHollow;

			crossSectionParameter.CrossSectionType = CrossSectionType.CSTYPE_TUBE;
			List<Parameter> parameterList = crossSectionParameter.Parameters;

			// Parameter names are the keys the tube type is read by, so D must stay before T and
			// keep its exact spelling.
			ParameterDouble parameterDiameter = new ParameterDouble();
			parameterDiameter.Name = "D";
			parameterDiameter.Value = shapeOHollow.Diameter;
			parameterList.Add(parameterDiameter);

			List<Parameter> parametersList = crossSectionParameter.Parameters;

			ParameterDouble parameterThickness = new ParameterDouble();
			parameterThickness.Name = "T";
			parameterThickness.Value = shapeOHollow.ThicknessWall;
			parametersList.Add(parameterThickness);

			return true;
		}
		private static bool ConvertShapeS(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection aCss) ||
				!(ooObj is CrossSectionParameter crossSectionParameter))
				return true;

			crossSectionParameter.Name = aCss.Name;
			crossSectionParameter.Label = aCss.Label;

			crossSectionParameter.Material = new ReferenceElement(creator.GetOpenModelReference(aCss.Components.Instances.First().Material, refMap, false) as OpenElementId);

			CI.Geometry2D.ShapeS shapeS = aCss.Components.Instances.First().Geometry as CI.Geometry2D.ShapeS;

			crossSectionParameter.CrossSectionType = CrossSectionType.CSTYPE_i_SKEW;
			List<Parameter> parameterList = crossSectionParameter.Parameters;

			// Names are case-sensitive, so b and B1, or b1 and B2, are separate entries rather
			// than the same value written twice.
			ParameterDouble parameterB = new ParameterDouble();
			parameterB.Name = "b";
			parameterB.Value = shapeS.Width;
			parameterList.Add(parameterB);

			List<Parameter> parametersList = crossSectionParameter.Parameters;

			ParameterDouble parameterH = new ParameterDouble();
			parameterH.Name = "h";
			parameterH.Value = shapeS.Height;
			parametersList.Add(parameterH);

			List<Parameter> parameters1List = crossSectionParameter.Parameters;

			// B1 carries the left top width and b1 the right top width, so swapping the letters'
			// case would swap the sides.
			ParameterDouble parameterB1 = new ParameterDouble();
			parameterB1.Name = "B1";
			parameterB1.Value = shapeS.WidthLeft;
			parameters1List.Add(parameterB1);

			List<Parameter> parametersb1List = crossSectionParameter.Parameters;

			ParameterDouble parameterb1 = new ParameterDouble();
			parameterb1.Name = "b1";
			parameterb1.Value = shapeS.WidthRight;
			parametersb1List.Add(parameterb1);

			List<Parameter> parametersB2List = crossSectionParameter.Parameters;

			// B2 and b2 carry the bottom left and bottom right widths, mirroring the top pair
			// above.
			ParameterDouble parameterB2 = new ParameterDouble();
			parameterB2.Name = "B2";
			parameterB2.Value = shapeS.WidthBottomLeft;
			parametersB2List.Add(parameterB2);

			List<Parameter> parametersb2List = crossSectionParameter.Parameters;

			ParameterDouble parameterb2 = new ParameterDouble();
			parameterb2.Name = "b2";
			parameterb2.Value = shapeS.WidthBottomRight;
			parametersb2List.Add(parameterb2);

			return true;
		}

		/// <summary>
		/// Maps a hollow rectangle to the rectangle type with width, height and four wall
		/// thicknesses, added in the order top, bottom, left, right.
		/// </summary>
		private static bool ConvertRectangle2DHollow(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection aCss) ||
				!(ooObj is CrossSectionParameter crossSectionParameter))
				return true;

			crossSectionParameter.Name = aCss.Name;
			crossSectionParameter.Label = aCss.Label;

			crossSectionParameter.Material = new ReferenceElement(creator.GetOpenModelReference(aCss.Components.Instances.First().Material, refMap, false) as OpenElementId);

			CI.Geometry2D.Rectangle2DHollow rectangle2DHollow = aCss.Components.Instances.First().Geometry as CI.Geometry2D.Rectangle2DHollow;

			crossSectionParameter.CrossSectionType = CrossSectionType.CSTYPE_rectangle;
			List<Parameter> parameterList = crossSectionParameter.Parameters;

			ParameterDouble parameterB = new ParameterDouble();
			parameterB.Name = "b";
			parameterB.Value = rectangle2DHollow.Width;
			parameterList.Add(parameterB);

			List<Parameter> parametersList = crossSectionParameter.Parameters;

			ParameterDouble parameterH = new ParameterDouble();
			parameterH.Name = "h";
			parameterH.Value = rectangle2DHollow.Height;
			parametersList.Add(parameterH);

			List<Parameter> parameter1List = crossSectionParameter.Parameters;

			// The thickness names mix case exactly as written (T1, t2, t3, T4), and each name
			// fixes which wall its value describes.
			ParameterDouble parameterT1 = new ParameterDouble();
			parameterT1.Name = "T1";
			parameterT1.Value = rectangle2DHollow.ThicknessTop;
			parameter1List.Add(parameterT1);

			List<Parameter> parametert2List = crossSectionParameter.Parameters;

			ParameterDouble parametert2 = new ParameterDouble();
			parametert2.Name = "t2";
			parametert2.Value = rectangle2DHollow.ThicknessBottom;
			parametert2List.Add(parametert2);

			List<Parameter> parametert3List = crossSectionParameter.Parameters;

			ParameterDouble parametert3 = new ParameterDouble();
			parametert3.Name = "t3";
			parametert3.Value = rectangle2DHollow.ThicknessLeft;
			parametert3List.Add(parametert3);

			List<Parameter> parametersT4List = crossSectionParameter.Parameters;

			ParameterDouble parameterT4 = new ParameterDouble();
			parameterT4.Name = "T4";
			parameterT4.Value = rectangle2DHollow.ThicknessRight;
			parametersT4List.Add(parameterT4);

			return true;
		}
		/// <summary>
		/// Unlike the other converters, this one does not copy Label and reads no geometry itself.
		/// All parameters come from FillCrossSectionShape.
		/// </summary>
		private static bool ConvertBeamShapeIHaunchChamfer(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection aCss) ||
				!(ooObj is CrossSectionParameter crossSectionParameter))
				return true;

			crossSectionParameter.Name = aCss.Name;

			crossSectionParameter.Material = new ReferenceElement(creator.GetOpenModelReference(aCss.Components.Instances.First().Material, refMap, false) as OpenElementId);

			// Name and material are set before the shape call, so whatever FillCrossSectionShape
			// adds lands on a target that already holds them.
			FillCrossSectionShape(crossSectionParameter, aCss);
			return true;
		}
	}
}
