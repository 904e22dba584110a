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
	}
}
