/*
 * Turns a parametric cross-section description into a library cross-section, for cold-formed
 * profiles and for degenerated irregular beam shapes. Each converter reads named dimensions from
 * the CrossSectionParameter with GetDouble, GetInt or GetBool, plus orientation and hole-count
 * helpers. It then passes them, with the caller's material, to one builder method of either the CF
 * factory or the IrrCS Degenerated factory. The converters share no state. Because the builders
 * take positional doubles, which key lands in which argument slot is the entire contract, and
 * several converters deliberately read keys into differently named locals or pass locals out of
 * reading order.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using static LanguageExt.Prelude;
using static StructuralModelTools.Creator.StrUtils;
using LanguageExt;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Converts CF-Sigma.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFSigma(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// Reads the Sigma dimensions, edge radii r1 to r4 and c0 by key, plus the axis
			// orientation flag, before building.
			double a = GetDouble(openObj1, StrUtils.aCstr);
			double b = GetDouble(openObj1, StrUtils.bCstr);
			double c0 = GetDouble(openObj1, StrUtils.c0Cstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r1 = GetDouble(openObj1, StrUtils.r1Cstr);
			double r2 = GetDouble(openObj1, StrUtils.r2Cstr);
			double r3 = GetDouble(openObj1, StrUtils.r3Cstr);
			double r4 = GetDouble(openObj1, StrUtils.r4Cstr);
			bool orientationAxx = GetOrientationAxx(openObj1);

			// The builder receives b before a and the radii in the order r1, r3, r2, r4, so the
			// argument order here, not the reading order above, decides which dimension goes
			// where.
			return CssFactoriesBuilder.CF(myCssFactory).Sigma(b, a, t, r1, r3, r2, r4, c0, orientationAxx, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-RegPolygon.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFRegPolygon(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double r = GetDouble(openObj1, StrUtils.rCstr);
			// The side count n is the only integer parameter in this file; the rest are read as
			// doubles.
			int n = GetInt(openObj1, StrUtils.nCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r1 = GetDouble(openObj1, StrUtils.r1Cstr);

			// The builder takes t and r1 ahead of n, so n goes fourth even though it is read
			// second.
			return CssFactoriesBuilder.CF(myCssFactory).RegPolygon(r, t, r1, n, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-Lgen.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFLgen(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// The local a holds the value stored under bCstr and b holds the one under aCstr. The
			// same crossing is repeated in the L, Omega, Zed and Z converters, so keep them in
			// step when changing one.
			double a = GetDouble(openObj1, StrUtils.bCstr);
			double b = GetDouble(openObj1, StrUtils.aCstr);
			// This key is specific to Lgen and is separate from the c keys used by the Omega and
			// degenerated converters.
			double c = GetDouble(openObj1, StrUtils.cLgenCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r = GetDouble(openObj1, StrUtils.rCstr);
			// GetBool takes no key here, so the joint-hole flag comes from whatever default lookup
			// that helper performs, unlike Zed and Z which name IncludeJointHolesCstr explicitly.
			bool addOutsideHoles = GetBool(openObj1);
			bool orientationAxx = GetOrientationAxx(openObj1);

			// Lgen takes the extra leg length c between b and t; otherwise its argument shape
			// matches L below.
			return CssFactoriesBuilder.CF(myCssFactory).Lgen(a, b, c, t, r, addOutsideHoles, orientationAxx, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-L
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFL(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// Same key crossing as Lgen: a comes from bCstr and b from aCstr.
			double a = GetDouble(openObj1, StrUtils.bCstr);
			double b = GetDouble(openObj1, StrUtils.aCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r = GetDouble(openObj1, StrUtils.rCstr);
			bool addOutsideHoles = GetBool(openObj1);
			bool orientationAxx = GetOrientationAxx(openObj1);

			// Identical to Lgen without the c dimension.
			return CssFactoriesBuilder.CF(myCssFactory).L(a, b, t, r, addOutsideHoles, orientationAxx, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-Omega.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFOmega(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double a = GetDouble(openObj1, StrUtils.bCstr);
			double b = GetDouble(openObj1, StrUtils.aCstr);
			// Omega uses its own c1OmegaCstr key for the c dimension.
			double c = GetDouble(openObj1, StrUtils.c1OmegaCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r = GetDouble(openObj1, StrUtils.rCstr);
			bool addOutsideHoles = GetBool(openObj1);

			// Omega takes c between a and b, and takes material before addOutsideHoles, unlike the
			// other CF builders where material follows the flag.
			return CssFactoriesBuilder.CF(myCssFactory).Omega(a, c, b, t, r, material, addOutsideHoles, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-Zed.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFZed(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// The flag provider is created and given openObj1 before any GetFlag call, because
			// GetFlag is only handed over as a fallback and runs later.
			var flagProvider = new CrossSectionFlagProviderA();
			flagProvider.openObj1 = openObj1;
			double a = GetDouble(openObj1, StrUtils.bCstr);
			double b = GetDouble(openObj1, StrUtils.aCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r = GetDouble(openObj1, StrUtils.rCstr);
			// barva is read from the c0 key and passed to Zed as its fifth argument.
			double barva = GetDouble(openObj1, StrUtils.c0Cstr);
			// The hole flag resolves in order: the explicit IncludeJointHolesCstr parameter if
			// present, otherwise the provider's GetFlag result, otherwise false.
			bool addOutsideHoles = OptionExtension.Otherwise(openObj1.GetBoolParameter(StrUtils.IncludeJointHolesCstr), flagProvider.GetFlag).IfNone(false);

			// Zed receives the c0 value between r and the hole flag.
			return CssFactoriesBuilder.CF(myCssFactory).Zed(a, b, t, r, barva, addOutsideHoles, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts CF-Z.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCFZ(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// Same pattern as Zed but with provider type B, so the fallback flag can differ
			// between Zed and Z for the same input.
			var flagProvider = new CrossSectionFlagProviderB();
			flagProvider.openObj1 = openObj1;
			double a = GetDouble(openObj1, StrUtils.bCstr);
			double b = GetDouble(openObj1, StrUtils.aCstr);
			double t = GetDouble(openObj1, StrUtils.tCstr);
			double r = GetDouble(openObj1, StrUtils.rCstr);
			// Resolution order matches Zed: explicit parameter, then provider B, then false.
			bool addOutsideHoles = OptionExtension.Otherwise(openObj1.GetBoolParameter(StrUtils.IncludeJointHolesCstr), flagProvider.GetFlag).IfNone(false);

			// Z has no c0 dimension, so it passes one argument fewer than Zed.
			return CssFactoriesBuilder.CF(myCssFactory).Z(a, b, t, r, addOutsideHoles, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeLDegen.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeLDegen(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// The degenerated L reads separate flange and web thicknesses under the Degen-suffixed
			// keys, not under tCstr.
			double a = GetDouble(openObj1, StrUtils.aDegenCstr);
			double b = GetDouble(openObj1, StrUtils.bDegenCstr);
			double tf = GetDouble(openObj1, StrUtils.tfDegenCstr);
			double tw = GetDouble(openObj1, StrUtils.twDegenCstr);
			double c1 = GetDouble(openObj1, StrUtils.c1DegenCstr);
			double c2 = GetDouble(openObj1, StrUtils.c2DegenCstr);

			// Degenerated shapes go through IrrCS(...).Degenerated rather than the CF builder and
			// take no orientation or hole flag.
			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.L(a, b, tf, tw, c1, c2, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeIZDegen.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeIZDegen(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// a uses the Z-suffixed key while b uses the IZ-specific key.
			double a = GetDouble(openObj1, StrUtils.aZCstr);
			double b = GetDouble(openObj1, StrUtils.bIZCstr);
			double c = GetDouble(openObj1, StrUtils.cCstr);
			double tf = GetDouble(openObj1, StrUtils.tfCstr);
			double tw = GetDouble(openObj1, StrUtils.twCstr);
			double c1 = GetDouble(openObj1, StrUtils.c1Cstr);
			double c2 = GetDouble(openObj1, StrUtils.c2Cstr);
			double c3 = GetDouble(openObj1, StrUtils.c3Cstr);
			// hasZNeg is read with GetDouble and passed on as a double.
			double hasZNeg = GetDouble(openObj1, StrUtils.hasZNegCstr);

			// Arguments follow the reading order: a, b, c, tf, tw, c1 to c3, hasZNeg.
			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.IZ(a, b, c, tf, tw, c1, c2, c3, hasZNeg, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeZDegen.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeZDegen(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double a = GetDouble(openObj1, StrUtils.aZCstr);
			double c = GetDouble(openObj1, StrUtils.cCstr);
			double tf = GetDouble(openObj1, StrUtils.tfCstr);
			double tw = GetDouble(openObj1, StrUtils.twCstr);
			double c1 = GetDouble(openObj1, StrUtils.c1Cstr);
			// b is read after c1 and is passed in that same position, between c1 and c2, not next
			// to a.
			double b = GetDouble(openObj1, StrUtils.bZCstr);
			double c2 = GetDouble(openObj1, StrUtils.c2Cstr);
			double hasZNeg = GetDouble(openObj1, StrUtils.hasZNegCstr);
			
			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.Z(a, c, tf, tw, c1, b, c2, hasZNeg, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeTrevDegenAdd.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeTrevDegenAdd(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// TAdd reads tw, tf and c1 under the T-suffixed keys, not the plain ones used by IZ
			// and Z.
			double a = GetDouble(openObj1, StrUtils.aDegenCstr);
			double cd = GetDouble(openObj1, StrUtils.cdCstr);
			double b = GetDouble(openObj1, StrUtils.bDegenCstr);
			double tw = GetDouble(openObj1, StrUtils.twTCstr);
			double tf = GetDouble(openObj1, StrUtils.tfTCstr);
			double c1 = GetDouble(openObj1, StrUtils.c1TCstr);

			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.TAdd(a, cd, b, tw, tf, c1, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeTrevDegen.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeTrevDegen(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// T has no thickness keyed as tw or tf; tu, cu and cd are read alongside the
			// T-suffixed c1 and c2.
			double tu = GetDouble(openObj1, StrUtils.tuCstr);
			double c2 = GetDouble(openObj1, StrUtils.c2TCstr);
			double a = GetDouble(openObj1, StrUtils.aDegenCstr);
			double cu = GetDouble(openObj1, StrUtils.cuCstr);
			double cd = GetDouble(openObj1, StrUtils.cdCstr);
			double b = GetDouble(openObj1, StrUtils.bDegenCstr);
			double c1 = GetDouble(openObj1, StrUtils.c1TCstr);

			// The builder order tu, c2, a, cu, cd, b, c1 matches the reading order above.
			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.T(tu, c2, a, cu, cd, b, c1, material, GetNumberOfHoles(openObj1));
		}

		/// <summary>
		/// Converts the irregular cross-section Beam-ShapeIrevDegenAdd.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeIrevDegenAdd(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double tu = GetDouble(openObj1, StrUtils.tuCstr);
			double a = GetDouble(openObj1, StrUtils.aDegenCstr);
			double cu = GetDouble(openObj1, StrUtils.cuCstr);
			double cd = GetDouble(openObj1, StrUtils.cdCstr);
			// Two separate flange values are read: tfDegen under the Degen key and tf under the
			// plain key; both are passed on.
			double tfDegen = GetDouble(openObj1, StrUtils.tfDegenCstr);
			double tt = GetDouble(openObj1, StrUtils.ttCstr);
			double tf = GetDouble(openObj1, StrUtils.tfCstr);
			// c1 here uses the I-suffixed key, distinct from the T-suffixed key used by the Trev
			// converters.
			double c1 = GetDouble(openObj1, StrUtils.c1ICstr);
			double tw = GetDouble(openObj1, StrUtils.twCstr);
			double hasZNeg = GetDouble(openObj1, StrUtils.hasZNegCstr);

			// Ten dimension arguments are passed in reading order, ending with hasZNeg as a
			// double.
			return CssFactoriesBuilder.IrrCS(myCssFactory).Degenerated.IrevAdd(tu, a, cu, cd, tfDegen, tt, tf, c1, tw, hasZNeg, material, GetNumberOfHoles(openObj1));
		}
	}
}
