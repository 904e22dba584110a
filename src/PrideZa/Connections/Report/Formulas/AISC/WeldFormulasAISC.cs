/*
 * Produces the HTML calculation description for a weld check, delegating the weld and base-metal
 * formula text to an LRFD or ASD generator chosen once from the code edition. GetFormulas accepts
 * only WeldCheckResData and returns early for butt welds with a single common description.
 * Otherwise it adds the weld resistance block, then the base-metal block and a detailing message
 * when their conditions hold.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Providers;
using GALVENO.StructModel.CodeEditions;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.ConnectionBasicTypes;


namespace PrideZa.Connections.Report.Formulas.AISC
{
	public class WeldFormulasAISC : FormulasGenerator
	{
		private readonly IExplanationsResourceProvider explanationsResourceProvider;
		private IWeldFormulasGeneratorAISC WeldFormulasGenerator { get; set; }

		/// <summary>
		/// LRFD is tested before ASD; an edition that is neither makes construction throw
		/// InvalidOperationException, so every constructed instance has a generator.
		/// </summary>
		public WeldFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider, ICodeEditionData codeEditionData)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;

			if (codeEditionData.SteelEdition.IsLRFD())
			{
				WeldFormulasGenerator = new WeldFormulasLRFD(explanationsResourceProvider, checkResultDetailsResourceProvider);
			}
			else if (codeEditionData.SteelEdition.IsASD())
			{
				WeldFormulasGenerator = new WeldFormulasASD(explanationsResourceProvider, checkResultDetailsResourceProvider);
			}
			else
			{
				throw new InvalidOperationException();
			}
		}
			
		private string GetWeldResistanceFormula(WeldCheckResData ctx)
		{
			// This generator passes itself as the second argument to the chosen LRFD or ASD
			// generator.
			return WeldFormulasGenerator.GetWeldResistanceFormula(ctx, this);
		}

		private string GetBaseMetalResistanceFormula (WeldCheckResData ctx)
		{
			return WeldFormulasGenerator.GetBaseMetalResistanceFormula(ctx, this);
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			if (!(results is WeldCheckResData ctx))
			{
				throw new ArgumentException("Expected WeldCheckResData", nameof(results));
			}

			TexGenerator tex = new TexGenerator();
			// A butt weld that may fail is checked before a plain butt weld, and either case
			// returns with only its common description.
			if (ctx.IsButtWeldThatMayFail)
			{
				tex.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(explanationsResourceProvider));
				return tex.GetHtmlContent();
			}

			if (ctx.IsButtWeld)
			{
				tex.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(explanationsResourceProvider));
				return tex.GetHtmlContent();
			}

			tex.AddCalculationDescription(GetWeldResistanceFormula(ctx));

			if(ctx.BaseMetalCapacity)
			{
				tex.AddCalculationDescription(GetBaseMetalResistanceFormula(ctx));
			}

			// The detailing message is added only when detailing is not OK and DetailingChecksWeld
			// is not null; a failed status with a null list adds nothing.
			if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksWeld != null)
			{
				tex.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}
			return tex.GetHtmlContent();
		}
	}
}
