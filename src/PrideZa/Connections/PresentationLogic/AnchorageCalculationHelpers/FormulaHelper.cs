using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers
{
	/// <summary>
	/// Writes the formula texts of one anchor's checks: the checks are those the anchorage calculation
	/// chain of the generator's code runs for the anchor (AnchorageTypeFactory), written in the order
	/// the generator declares its formula methods; an empty text (a check that could not be evaluated)
	/// is left out.
	/// </summary>
	public static class FormulaHelper
	{
		public static void GenerateAndAppendFormulas(BoltCheckResData ctx, TexGenerator texGenerator, AnchorageFormulasGenerator generator)
		{
			var factory = new AnchorageTypeFactory(generator.CodeType, generator.CodeEditionData);
			bool isGap = ctx.BasePlateContactType == BasePlateContactType.Gap;
			bool isSteelShear = factory.CalculateSteelFailureUnderShearWithoutLeverArm(ctx) || factory.CalculateSteelFailureUnderShearWithLeverArm(ctx);
			bool isShearBreakout = factory.CalculateConcreteEdgeFailure(ctx);

			if (factory.CalculateSteelFailureUnderTension(ctx))
			{
				Append(texGenerator, generator.GetAnchorSteelTensionResistanceFormula(ctx));
			}

			if (factory.CalculateConcreteConeFailure(ctx))
			{
				Append(texGenerator, generator.GetConeTensionBreakOutResistanceFormula(ctx));
			}

			if (factory.CalculatePulloutFailure(ctx))
			{
				Append(texGenerator, generator.GetConcretePulloutResistanceFormula(ctx));
			}

			if (factory.CalculateConcreteBlowoutFailure(ctx))
			{
				Append(texGenerator, generator.GetConcreteBlowoutResistanceFormula(ctx));
			}

			if (isSteelShear)
			{
				Append(texGenerator, generator.GetAnchorSteelShearResistanceFormula(ctx));
			}

			if (isShearBreakout)
			{
				Append(texGenerator, generator.GetShearBreakoutResistanceFormula(ctx));
			}

			if (factory.CalculateConcretePryoutFailure(ctx))
			{
				Append(texGenerator, generator.GetConcretePryoutResistanceFormula(ctx));
			}

			if (factory.CalculateUnityChecksForDirectAnchors(ctx) || factory.CalculateUnityChecksForDirectAnchorsExtended(ctx) ||
				factory.CalculateUnityChecksForMortarAnchors(ctx) || factory.CalculateUnityChecksForMortarAnchorsExtended(ctx) ||
				factory.CalculateUnityChecksForMortarAnchorsSNIP(ctx))
			{
				Append(texGenerator, generator.GetTensionShearInteractionFormula(ctx));
			}

			if (AnchorageTypeFactory.CalculateStandOffTensileResistance(ctx))
			{
				Append(texGenerator, generator.GetStandOffAnchorAxialTensileCapacityFormula(ctx));
			}

			if (AnchorageTypeFactory.CalculateStandOffCompressiveResistance(ctx))
			{
				Append(texGenerator, generator.GetStandOffAnchorAxialCompressionCapacityFormula(ctx));
			}

			if (AnchorageTypeFactory.CalculateStandOffShearResistance(ctx))
			{
				Append(texGenerator, generator.GetStandOffAnchorShearCapacityFormula(ctx));
			}

			if (AnchorageTypeFactory.CalculateStandOffBendingResistance(ctx))
			{
				Append(texGenerator, generator.GetStandOffAnchorBendingCapacityFormula(ctx));
			}

			if (factory.CalculateUnityChecksForStandOffAnchorsInTension(ctx) || factory.CalculateUnityChecksForStandOffAnchorsInTensionExtended(ctx) ||
				factory.CalculateUnityChecksForStandOffAnchorsInTensionSNIP(ctx) || factory.CalculateUnityChecksForStandOffAnchorsInTensionASD(ctx) ||
				factory.CalculateUnityChecksForStandOffAnchorsInCompression(ctx) || factory.CalculateUnityChecksForStandOffAnchorsInCompressionSNIP(ctx) ||
				factory.CalculateUnityChecksForStandOffAnchorsInCompressionASD(ctx))
			{
				Append(texGenerator, generator.GetStandoffSteelLinearInteractionFormula(ctx));
			}

			if (isGap && isShearBreakout)
			{
				Append(texGenerator, generator.GetStandoffConcreteLinearInteractionFormula(ctx));
			}

			if (!isGap && isSteelShear)
			{
				Append(texGenerator, generator.GetTensionShearSteelInteractionFormula(ctx));
			}

			if (!isGap && isShearBreakout)
			{
				Append(texGenerator, generator.GetTensionShearConcreteInteractionFormula(ctx));
			}

			if (!isGap && generator.CodeType == CodeType.AISC && generator.CodeEditionData.SteelEdition.IsASD())
			{
				Append(texGenerator, generator.GetCalculationInfo());
			}
		}

		private static void Append(TexGenerator texGenerator, string formula)
		{
			if (!string.IsNullOrEmpty(formula))
			{
				texGenerator.AddCalculationDescription(formula);
			}
		}
	}
}
