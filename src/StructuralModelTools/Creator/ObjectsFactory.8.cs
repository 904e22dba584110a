/*
 * Converts parameterised cross-section descriptions from an open model into library cross-section
 * objects. Each Convert method reads named numeric parameters from a CrossSectionParameter,
 * sometimes derives a value from them, and hands the result to one CssFactory Create method
 * together with the material and the source Guid, so the new section carries the source identity.
 * The methods are static, share no state and need no call order. ConvertCHSPar is the only one
 * that checks for missing values, and it throws when one is absent. ConvertBox4L also needs the
 * whole open model and can return null.
 */
using System;
using CI.Geometry;
using GALVENO.StructModel.Libraries.Assemblies;
using GALVENO.StructModel.Libraries.Assemblies.Connections;
using GALVENO.StructModel.Libraries.Assemblies.Connections.Properties;
using GALVENO.StructModel.Libraries.Assemblies.Connections.Properties.ConnectorProperties;
using GALVENO.StructModel.Libraries.Assemblies.Connections.Shapes;
using GALVENO.StructModel.Libraries.Assemblies.TopologyCreator;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Structure;
using GALVENO.StructModel.Libraries.Structure.Properties;
using GALVENO.StructModel.Libraries.Structure.Representation;
using LanguageExt;
using static LanguageExt.Prelude;
using Vector = GALVENO.StructModel.Libraries.Loading.Vector;

using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using CI.ReinforcedSection;
using GALVENO.StructModel.Libraries.Analysis;
using StructuralModelTools.Creator.BimOperation;
using PrideZa.BIM.Utils;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Reads eight I-section parameters, but CreateI receives them in a different order from
		/// how they are read: bottom before top, and the first fillet radius before the web
		/// thickness.
		/// </summary>
		private static ICrossSection ConvertRolled2I(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double top = openObj1.GetDoubleCss("TOP");
			double bottom = openObj1.GetDoubleCss("BOTTOM");
			double left = openObj1.GetDoubleCss("LEFT");
			double right = openObj1.GetDoubleCss("RIGHT");
			double webThickness = openObj1.GetDoubleCss("WEBTHICKNESS");
			double filletRadius1 = openObj1.GetDoubleCss("FILLETRADIUS");
			double flangeThickness = openObj1.GetDoubleCss("FLANGETHICKNESS");
			double filletRadius2 = openObj1.GetDoubleCss("FILLETRADIUS2");

			ICrossSection css = myCssFactory.CreateI(material, bottom, top, left, right, filletRadius1, webThickness, flangeThickness, filletRadius2, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// Passes the six rectangular hollow section parameters to CreateRHS in the same order they
		/// are read.
		/// </summary>
		private static ICrossSection ConvertRHSg(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double width = openObj1.GetDoubleCss("WIDTH");
			double height = openObj1.GetDoubleCss("HEIGHT");
			double thickness = openObj1.GetDoubleCss("THICKNESS");
			double a2 = openObj1.GetDoubleCss("A2");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			double innerRadius = openObj1.GetDoubleCss("INNERRADIUS");

			ICrossSection css = myCssFactory.CreateRHS(width, height, thickness, a2, filletRadius, innerRadius, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// The locals are filled from differently named keys: "ALPHA" goes to the width argument,
		/// "CRITICAL_BREADTH" to the height argument and "X1" to the m argument of CreateSheeting.
		/// </summary>
		private static ICrossSection ConvertSg(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double r1 = openObj1.GetDoubleCss("THICKNESS");
			double width = openObj1.GetDoubleCss("ALPHA");
			double height = openObj1.GetDoubleCss("CRITICAL_BREADTH");
			double m = openObj1.GetDoubleCss("X1");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			double innerRadius = openObj1.GetDoubleCss("INNERRADIUS");

			ICrossSection css = myCssFactory.CreateSheeting(r1, width, height, m, filletRadius, innerRadius, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// "D" is halved before it is passed, so D = 100 gives 50 as the first CreateCHS argument.
		/// This matches ConvertCHSPar, which passes an outer radius there. "THICKNESS" is passed
		/// unchanged as the second argument.
		/// </summary>
		private static ICrossSection ConvertCHSg(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double thickness = openObj1.GetDoubleCss("D");
			var length = openObj1.GetDoubleCss("THICKNESS");

			ICrossSection css = myCssFactory.CreateCHS(thickness / 2, length, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// CreateU takes "CRITICAL_BREADTH" first, then "THICKNESS", then "X1", followed by the two
		/// radii.
		/// </summary>
		private static ICrossSection ConvertUg(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double r1 = openObj1.GetDoubleCss("THICKNESS");
			double width = openObj1.GetDoubleCss("CRITICAL_BREADTH");
			double height = openObj1.GetDoubleCss("X1");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			double innerRadius = openObj1.GetDoubleCss("INNERRADIUS");

			ICrossSection css = myCssFactory.CreateU(width, r1, height, filletRadius, innerRadius, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// CreateL receives "THICKNESS", "TOE_RADIUS", "ALPHA" and then "X1", which is not the
		/// order the values are read.
		/// </summary>
		private static ICrossSection ConvertLg(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double r3 = openObj1.GetDoubleCss("TOE_RADIUS");
			double r1 = openObj1.GetDoubleCss("THICKNESS");
			double r2 = openObj1.GetDoubleCss("ALPHA");
			double height = openObj1.GetDoubleCss("X1");

			ICrossSection css = myCssFactory.CreateL(r1, r3, r2, height, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// The single "THICKNESS" value is the only dimension given to CreateO.
		/// </summary>
		private static ICrossSection ConvertO(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double diameter = openObj1.GetDoubleCss("THICKNESS");

			ICrossSection css = myCssFactory.CreateO(diameter, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// "X2" is never passed directly. It only reaches CreateMono through the derived offset.
		/// </summary>
		private static ICrossSection ConvertTwh(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double webHeight = openObj1.GetDoubleCss("CRITICAL_BREADTH");
			double topWidth = openObj1.GetDoubleCss("X1");
			double bottomWidth = openObj1.GetDoubleCss("X2");
			double webThickness = openObj1.GetDoubleCss("THICKNESS");
			double bottom = openObj1.GetDoubleCss("BOTTOM");
			// Half the width difference between the two flanges. For example, X2 = 300 and X1 =
			// 200 give 50, equal widths give 0, and a wider top flange gives a negative offset.
			double offset = (bottomWidth - topWidth) / 2;

			ICrossSection css = myCssFactory.CreateMono(webHeight, bottom, topWidth, webThickness, offset, material, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// The Zmirror result is passed as the flip flag, so mirrored sources create a flipped T
		/// section.
		/// </summary>
		private static ICrossSection ConvertTw(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double webHeight = openObj1.GetDoubleCss("HEIGHT");
			double length = openObj1.GetDoubleCss("TOP");
			double webThickness = openObj1.GetDoubleCss("THICKNESS");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			bool flipXY = openObj1.Zmirror();
			ICrossSection css = myCssFactory.CreateT(material, webHeight, filletRadius, length, webThickness, flipXY, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// Uses the Option-returning overload of GetDoubleCss with design-parameter keys, so a
		/// missing value shows up as None instead of a plain double.
		/// </summary>
		private static ICrossSection ConvertCHSPar(CssFactory myCssFactory, CrossSectionParameter css, IMaterial material)
		{
			CircularSectionInputs inputs = new CircularSectionInputs();
			// CrossSection2 must be set here because inputs.GetValue is the thickness fallback on
			// the next line.
			inputs.CrossSection2 = css;
			Option<double> wallThickness = css.GetDoubleCss(CrossSectionDesignParameters.Thickness).Otherwise(inputs.GetValue);
			// A diameter takes precedence and is halved, so Diameter = 200 gives 100. The
			// OuterRadius key is read only when no diameter is present.
			Option<double> outerRadius = css.GetDoubleCss(CrossSectionDesignParameters.Diameter).Map(x => x / 2).Otherwise(() => css.GetDoubleCss(CrossSectionDesignParameters.OuterRadius));

			// Thickness is checked first, so a section missing both values reports only the
			// thickness error.
			if (wallThickness.IsNone)
			{
				// Logs the section Guid and name before throwing, so the failing section can be
				// identified. The exception carries only a message key.
				ideaLogger.Error($"Cross-section '{css.Guid}' '{css.NameId}' of type 'CHSPar' failed to import because it is missing the parameter 'THICKNESS'.");
				throw new ImportToPrideZaException($"DestinationError.Import_CrossSectionParameter_ThicknessIsMissing");
			}

			if (outerRadius.IsNone)
			{
				ideaLogger.Error($"Cross-section '{css.Guid}' '{css.NameId}' of type 'CHSPar' failed to import because it is missing the parameter 'OUTER_RADIUS'.");
				throw new ImportToPrideZaException($"DestinationError.Import_CrossSectionParameter_OuterRadiusIsMissing");
			}

			// Both options were checked above, so the IfNone(0) fallbacks are never used here.
			// This call passes the outer radius first, as ConvertCHSg does with half its "D".
			ICrossSection css1 = myCssFactory.CreateCHS(outerRadius.IfNone(0), wallThickness.IfNone(0), material, css.Guid);
			return css1;
		}

		private static ICrossSection ConvertIwn(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double height = openObj1.GetDoubleCss("HEIGHT");
			double left = openObj1.GetDoubleCss("LEFT");
			double flangeThickness = openObj1.GetDoubleCss("FLANGETHICKNESS");
			double webThickness = openObj1.GetDoubleCss("WEBTHICKNESS");
			double filletRadius2 = openObj1.GetDoubleCss("FILLETRADIUS2");
			double filletRadius1 = openObj1.GetDoubleCss("FILLETRADIUS1");

			ICrossSection css1 = myCssFactory.CreateISym(material, height, filletRadius2, left, filletRadius1, flangeThickness, webThickness, openObj1.Guid);
			return css1;
		}

		/// <summary>
		/// The "TOP" value is passed as the length argument after the fillet radius, and
		/// "THICKNESS" is passed as the web thickness.
		/// </summary>
		private static ICrossSection ConvertIw(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double height = openObj1.GetDoubleCss("HEIGHT");
			double length = openObj1.GetDoubleCss("TOP");
			double webThickness = openObj1.GetDoubleCss("THICKNESS");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			ICrossSection css1 = myCssFactory.CreateIWNarrowFlange(material, height, filletRadius, length, webThickness, openObj1.Guid);
			return css1;
		}

		/// <summary>
		/// Callers must handle a null result. It is returned whenever
		/// TryGetPlateSideCurvesParameter cannot build the plate side curves parameter from this
		/// section and the open model.
		/// </summary>
		private static ICrossSection ConvertBox4L(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			if (CssHelper.TryGetPlateSideCurvesParameter(openObj1, openModel, out var parameter))
			{
				// Guid.Empty is passed as the third argument, and the source Guid goes in the
				// fourth position.
				return myCssFactory.CreateBox4L(material, parameter, Guid.Empty, openObj1.Guid);
			}
			return null;
		}

		/// <summary>
		/// "TOPRIGHT" supplies the web thickness, and "BOTTOMRIGHT" becomes the last dimensional
		/// argument of CreateBoxSym.
		/// </summary>
		private static ICrossSection ConvertBox2L(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double flangeThickness = openObj1.GetDoubleCss("THICKNESS");
			double webThickness = openObj1.GetDoubleCss("TOPRIGHT");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			double height = openObj1.GetDoubleCss("HEIGHT");
			double don = openObj1.GetDoubleCss("BOTTOMRIGHT");

			ICrossSection css = myCssFactory.CreateBoxSym(material, flangeThickness, webThickness, filletRadius, height, don, openObj1.Guid);
			return css;
		}

		/// <summary>
		/// CreateBoxU takes bottom before top, and the flange thickness before the fillet radius
		/// and web thickness, with the material after the dimensions.
		/// </summary>
		private static ICrossSection ConvertBox2U(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double top = openObj1.GetDoubleCss("TOP");
			double bottom = openObj1.GetDoubleCss("BOTTOM");
			double left = openObj1.GetDoubleCss("LEFT");
			double right = openObj1.GetDoubleCss("RIGHT");
			double webThickness = openObj1.GetDoubleCss("WEBTHICKNESS");
			double flangeThickness = openObj1.GetDoubleCss("FLANGETHICKNESS");
			double filletRadius = openObj1.GetDoubleCss("FILLETRADIUS");
			ICrossSection css1 = myCssFactory.CreateBoxU(bottom, top, left, right, flangeThickness, filletRadius, webThickness, material, openObj1.Guid);
			return css1;
		}

	} // End of partial class ObjectsFactory
}
