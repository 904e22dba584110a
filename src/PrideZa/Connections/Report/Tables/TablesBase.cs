/*
 * Shared base for report table builders. Each instance stores the analysis check type, creates one
 * ReportTableManager for the given culture, and creates one instance of each value converter.
 * Derived classes register columns on RepTabMan using these converters and return it. Many
 * protected properties are just second names for the same converter objects, so a column formats
 * the same way whichever name is used.
 */
using System.Globalization;
using SyneLin.WsBase.Converters;
using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Helpers;
using GALVENO.UI.Common.Converters;
using PrideZa.Connections.Report.Converters;

namespace PrideZa.Connections.Report.Tables
{
	internal partial class TablesBase
	{
		/// <summary>
		/// Set once in the constructor and used only by the IsAnalysisType flags.
		/// </summary>
		private ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType;

		/// <summary>
		/// Created once per instance; every table method of a derived class adds its columns to
		/// this same manager.
		/// </summary>
		protected ReportTableManager RepTabMan;

		protected ForceConverter fc;

		protected BendMomentConverter mc;

		protected StressConverter sc;

		protected CheckStatusConverter csc;

		protected CheckValueConverter chc;

		protected CoeffConverter cc;

		protected PLConverter plc;

		protected PLLConverter pllc;

		protected SpecialCharactersConverter scc;

		protected BooleanToOkNotOKStringConverter bYNc;

		protected BooleanToYesNoStringConverter bYesNoC;

		protected ThicknessUnitConverter thc;

		protected F_LConverter flc;

		protected BooleanToOkWarningStringConverter owc;

		protected AngleConverter an;

		protected TemperatureConverter temp;

		/// <summary>
		/// From here, each property returns one of the converter fields above, not a new object;
		/// for example, force, _forceColumn and fc all give the same ForceConverter.
		/// </summary>
		protected ForceConverter _forceColumn => fc;
		protected BendMomentConverter _momentColumn => mc;
		protected CheckValueConverter _percentageColumn => chc;
		protected SpecialCharactersConverter _stringColumn => scc;
		protected CoeffConverter _coefficientColumn => cc;
		protected PLConverter _lengthColumn => plc;
		protected BooleanToOkNotOKStringConverter _boolYesNoColumn => bYNc;
		protected CheckStatusConverter _checkStatusColumn => csc;
		protected CheckValueConverter unityChck => chc;
		protected SpecialCharactersConverter sCaseCont => scc;
		protected CheckStatusConverter chckStCont => csc;
		protected ForceConverter force => fc;
		protected StressConverter stress => sc;
		protected CoeffConverter numb => cc;
		protected TemperatureConverter temperature => temp;
		protected ThicknessUnitConverter thickness => thc;
		protected PLConverter plateLength => plc;
		protected BooleanToOkNotOKStringConverter c2015Chck => bYNc;
		protected BooleanToOkNotOKStringConverter YesNo => bYNc;
		protected BooleanToOkWarningStringConverter resChckContC => owc;

		/// <summary>
		/// These flags compare the stored type with a single enum value, so at most one of them is
		/// true for a given instance.
		/// </summary>
		protected bool IsAnalysisTypeFIR => analysisType == ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.FIR;
		protected bool IsAnalysisTypeCD => analysisType == ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.CD;
		protected bool IsAnalysisTypeFAT => analysisType == ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.FAT;
		protected bool IsAnalysisTypeHT => analysisType == ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.HT;

		public TablesBase(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo)
		{
			this.analysisType = analysisType;
			// The culture goes only to the table manager; the converters are created without it.
			RepTabMan = new ReportTableManager(cultureInfo);
			fc = new ForceConverter();
			mc = new BendMomentConverter();
			sc = new StressConverter();
			csc = new CheckStatusConverter();
			chc = new CheckValueConverter();
			cc = new CoeffConverter();
			plc = new PLConverter();
			pllc = new PLLConverter();
			scc = new SpecialCharactersConverter();
			bYNc = new BooleanToOkNotOKStringConverter();
			bYesNoC = new BooleanToYesNoStringConverter();
			thc = new ThicknessUnitConverter();
			flc = new F_LConverter();
			owc = new BooleanToOkWarningStringConverter();
			an = new AngleConverter();
			temp = new TemperatureConverter();
		}
	}
}
