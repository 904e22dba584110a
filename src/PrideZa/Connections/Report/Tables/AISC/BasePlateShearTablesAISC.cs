/*
 * Builds the AISC report table for base plates in shear. Its columns depend on the steel edition
 * from the code edition data and on whether any result transfers shear by a shear lug.
 * GetBasePlatesShear first derives both decisions and a resistance symbol, then registers item,
 * load and shear force columns, and then adds resistance, utilization and status columns for LRFD
 * or ASD.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ConnectionCheck;
using PrideZa.ReportTools;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Tables.AISC;

/// <summary>
/// Tables AISC of the base plates in shear
/// </summary>
internal class BasePlateShearTablesAISC : TablesBase, ITableManagerProviderBasePlatesShear
{
	/// <summary>
	/// Connection check manager resource provider
	/// </summary>
	private IConnectionChecksResourceProvider resourceProvider;
	/// <summary>
	/// Code edition data
	/// </summary>
	private ICodeEditionData codeEditionData;

	/// <summary>
	/// Initializes a new instance of the <see cref="BasePlateShearTablesAISC"/> class.
	/// Base plate shear AISC protocol tables
	/// </summary>
	/// <param name="analysisType">Analysis type</param>
	/// <param name="cultureInfo">Culture info to determine decimal separator</param>
	/// <param name="connectionChecksResourceProvider">Connection checks resource provider</param>
	/// <param name="codeEditionData">Code edition data</param>
	public BasePlateShearTablesAISC(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
		: base(analysisType, cultureInfo)
	{
		// Only the resource provider and the code edition data are kept; the edition later decides
		// both the resistance symbol and which branch of columns is registered.
		resourceProvider = connectionChecksResourceProvider;
		this.codeEditionData = codeEditionData;
	}

	/// <summary>
	/// Gets the base plates in shear.
	/// </summary>
	/// <param name="basePlateShearResults">The base plate shear results</param>
	/// <returns>The table manager with all the tables</returns>
	public ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults)
	{
		// A single result using a shear lug switches the whole table to the lug columns, so a list
		// mixing lug and non-lug results still gets one layout; an empty list gives false here.
		bool shearTransferedByLug = basePlateShearResults.Any(x => CalculatorUtil.IsShearForceTransferedByShearLug(x.ShearForceTransferMethod));

		// The resistance symbol is built once as V with subscript r and adapted to the steel
		// edition by ConnReportHelper, then reused in both branches below.
		string shearResistanceSymbolUnit = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("V", "r"), codeEditionData.SteelEdition);

		RepTabMan.RegCol(
			new ColNameHead("Item", resourceProvider, TableType.MainTable),
			new ColValue("Name", _stringColumn));
		RepTabMan.RegCol(
			new ColNameHead("Loads", resourceProvider, TableType.MainTable),
			new ColValue("LoadCase", _stringColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("V"), "ShearForce", resourceProvider, TableType.MainTable),
			new ColValue("V", _forceColumn));
		// With an LRFD edition, lug results show concrete bearing Pbr and breakout Vcb, and other
		// results show the resistance with the friction coefficient; utilization and status follow
		// in both cases.
		if (codeEditionData.SteelEdition.IsLRFD())
		{
			if (shearTransferedByLug)
			{
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("P", "br"), "ConcreteBearingCapacity", resourceProvider, TableType.MainTable),
					new ColValue("Pbr", _forceColumn));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("V", "cb"), "ShearLugBreakout", resourceProvider, TableType.MainTable),
					new ColValue("Vcb", _forceColumn));
			}
			else
			{
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol(shearResistanceSymbolUnit), "ShearResist", resourceProvider, TableType.MainTable),
					new ColValue("Vr", _forceColumn));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("μ"), "FrictionCoeffTT", resourceProvider, TableType.MainTable),
					new ColValue("FrictionCoefficient", _coefficientColumn));
			}

			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut"), "Utilization", resourceProvider, TableType.MainTable),
				new ColValue("UnityCheck", _percentageColumn));
			RepTabMan.RegCol(
					new ColNameHead("Status", resourceProvider, TableType.MainTable),
					new ColValue("CheckStatus", _checkStatusColumn));
		}
		else if (codeEditionData.SteelEdition.IsASD() && !shearTransferedByLug)
		{
			// Under ASD only the non-lug layout exists, and it has no friction coefficient column;
			// when the edition is ASD with a lug, or neither LRFD nor ASD, the table keeps only
			// the item, load and shear force columns.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol(shearResistanceSymbolUnit), "ShearResist", resourceProvider, TableType.MainTable),
				new ColValue("Vr", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut"), "Utilization", resourceProvider, TableType.MainTable),
				new ColValue("UnityCheck", _percentageColumn));
			RepTabMan.RegCol(
					new ColNameHead("Status", resourceProvider, TableType.MainTable),
					new ColValue("CheckStatus", _checkStatusColumn));
		}

		// The manager is returned with whichever of these layouts was registered.
		return RepTabMan;
	}
}
