/*
 * Wraps one design-code-specific formula factory, chosen once in the constructor from the
 * CodeType, and forwards both ICodeObjFactory calls to it. Each shown code factory builds a
 * FormulasGenerator for a connection output type and then sets its code type, edition data, code
 * reference manager and reference provider. Each code factory takes only some of the providers
 * given here. An unsupported code fails when this object is constructed, while an unsupported
 * output type fails later, on GetFormulasGenerator.
 */
#nullable enable

using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas;

/// <summary>
/// Factory for creating objects containing Formulas
/// </summary>
public class CodeObjFactory : ICodeObjFactory
{
	/// <summary>
	/// The wrapped factory fixed at construction; it is readonly, so changing the design code needs
	/// a new CodeObjFactory.
	/// </summary>
	private readonly ICodeObjFactory codeFactory;

	/// <summary>
	/// CodeObjFactory constructor
	/// </summary>
	public CodeObjFactory
	(
		CodeType currentCode,
			ICodeReferenceProvider codeReferenceProvider,
			IExplanationsResourceProvider explanationsResourceProvider,
			ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			ISharedSettingsResourceProvider sharedSettingsResourceProvider,
		ICodeEditionData codeEditionData
	)
	{
		// EN1993_18_2005 and EN1993_NA_UK share CodeObjFactoryEN, whose generators are stamped
		// with CodeType.EN1993_18_2005. For example, AS4100 builds CodeObjFactoryAUS from four
		// arguments, and the checkResultDetails and sharedSettings providers go unused. Any code
		// not listed throws SwitchExpressionException here.
		codeFactory = currentCode switch
		{
			CodeType.EN1993_18_2005 or CodeType.EN1993_NA_UK => new Report.Formulas.CodeObjFactoryEN
				(codeReferenceProvider, explanationsResourceProvider, checkResultDetailsResourceProvider, connectionChecksResourceProvider, codeEditionData),
			CodeType.AISC360_10 => new Report.Formulas.CodeObjFactoryAISC
				(codeReferenceProvider, explanationsResourceProvider, checkResultDetailsResourceProvider, connectionChecksResourceProvider, sharedSettingsResourceProvider, codeEditionData),
			CodeType.CAN3_S16_01 => new Report.Formulas.CodeObjFactoryCAN
				(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, codeEditionData),
			CodeType.AS4100 => new Report.Formulas.CodeObjFactoryAUS
				(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, codeEditionData),
			CodeType.SNIP => new Report.Formulas.CodeObjFactorySNIP(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, codeEditionData),
			CodeType.GB_50017_2003 => new Report.Formulas.CodeObjFactoryCHN
				(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, sharedSettingsResourceProvider, codeEditionData),
			CodeType.Is800_2007 => new Report.Formulas.CodeObjFactoryIND
				(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, sharedSettingsResourceProvider, codeEditionData),
			CodeType.HKSG_60_2004 => new Report.Formulas.CodeObjFactoryHK
				(codeReferenceProvider, explanationsResourceProvider, connectionChecksResourceProvider, codeEditionData),
			_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(currentCode),
		};
	}

	/// <summary>
	/// A connType the wrapped factory does not map throws SwitchExpressionException. Among the
	/// shown factories, only EN maps Pin, and CHN has no BasePlateShear arm.
	/// </summary>
	public FormulasGenerator GetFormulasGenerator(ConnOutputType connType) => this.codeFactory.GetFormulasGenerator(connType);

	/// <summary>
	/// May return null: among the shown factories, AUS and CHN return a resource manager, while EN,
	/// AISC and CAN return null.
	/// </summary>
	public ResourceManager? GetCodeReferenceManager() => this.codeFactory.GetCodeReferenceManager();
}
