using SyneLin.WsBase.Converters;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;

namespace PrideZa.Connections.Report.Tables
{
	/// <summary>
	/// Column-format names the IS tables use for the converters of the base.
	/// </summary>
	internal partial class TablesBase
	{
		protected SpecialCharactersConverter StringColFormat => scc;
		protected ForceConverter ForceColFormat => fc;
		protected StressConverter StressColFormat => sc;
		protected CheckValueConverter CheckColFormat => chc;
		protected CheckStatusConverter StatusColFormat => csc;
		protected CoeffConverter CoefColFormat => cc;
		protected PLConverter PosColFormat => plc;
		protected PLLConverter AreaLengthColFormat => pllc;
		protected ThicknessUnitConverter ThicknessColFormat => thc;
		protected TemperatureConverter TempColFormat => temp;
		protected BooleanToOkNotOKStringConverter BoolColFormatYesNo => bYNc;
		protected BooleanToOkWarningStringConverter OkWarnColFormat => owc;

		protected SpecialCharactersConverter FormatCurrentCulture => scc;
		protected ForceConverter FormatTwoDec => fc;
		protected CoeffConverter FormatThreeDec => cc;
		protected CheckValueConverter FormatCheck => chc;
		protected CheckStatusConverter CheckStatusConverter => csc;
		protected BoolConverters BoolConverter => new BoolConverters(bYNc);
		protected SpecialCharactersConverter String => scc;
		protected CheckStatusConverter Status => csc;
		protected ForceConverter DecimalFractions => fc;
		protected BendMomentConverter DecimalFractionsMoment => mc;
		protected CheckValueConverter DecimalFractionsPercent => chc;
		protected CoeffConverter DynamicCoefficient => cc;
		protected PLConverter PlateLengthConvertedToCurrentUnits => plc;
		protected TemperatureConverter FormatOneDec => temp;
		protected PLConverter FormatOneDecForValueZero => plc;
		protected BaseResultConverters BaseResultConverter => new BaseResultConverters(sc);

		/// <summary>
		/// The boolean column formats of the base, by the names the IS tables use.
		/// </summary>
		protected sealed class BoolConverters
		{
			public BoolConverters(BooleanToOkNotOKStringConverter yNc)
			{
				YNc = yNc;
			}

			public BooleanToOkNotOKStringConverter YNc { get; }
		}

		/// <summary>
		/// The stress column format of the base, by the name the IS weld tables use.
		/// </summary>
		protected sealed class BaseResultConverters
		{
			public BaseResultConverters(StressConverter stressConverter)
			{
				ValueDisplayValNewtonWithForceCult = stressConverter;
			}

			public StressConverter ValueDisplayValNewtonWithForceCult { get; }
		}

		/// <summary>
		/// Names of the result properties the HK and IS tables read.
		/// </summary>
		protected static class FPN
		{
			public const string Name = "Name";
			public const string LoadCase = "LoadCase";
			public const string BoltAssemblyName = "BoltAssemblyName";
			public const string BoltTensionForce = "BoltTensionForce";
			public const string BoltShearForce = "BoltShearForce";
			public const string BoltTensionResistance = "BoltTensionResistance";
			public const string BoltShearResistance = "BoltShearResistance";
			public const string BoltPreloadedForce = "BoltPreloadedForce";
			public const string SlipResistanceCoeff = "SlipResistanceCoeff";
			public const string UnityCheckTension = "UnityCheckTension";
			public const string UnityCheckShear = "UnityCheckShear";
			public const string InteractionTensionShear = "InteractionTensionShear";
			public const string IsDetailingStatusForReportOK = "IsDetailingStatusForReportOK";
			public const string CheckStatus = "CheckStatus";
			public const string JoinedItemName = "JoinedItemName";
			public const string MaterialName = "MaterialName";
			public const string DesignedThicknessStr = "DesignedThicknessStr";
			public const string Length = "Length";
			public const string LengthElem = "LengthElem";
			public const string FireTemperature = "FireTemperature";
			public const string Fn = "Fn";
			public const string Rnd = "Rnd";
			public const string Fuw = "Fuw";
			public const string UnityCheckStress = "UnityCheckStress";
		}

		/// <summary>
		/// Resource keys of the column captions the HK and IS tables name.
		/// </summary>
		protected static class Locks
		{
			public const string LblItem = "Item";
			public const string LblStatus = "Status";
			public const string LblElectrode = "Electrode";
			public const string TPrimBoltLoadCase = "Loads";
			public const string TPrimLBlGradeCaption = "GradeCaption";
			public const string TPrimWeldEdge = "Edge";
		}
	}
}
