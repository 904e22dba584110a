/*
 * Reads notch dimensions from a plate opening wrapper, parsing the text fields Param11 and Param12
 * into number lists again on every property access and passing Param3 through unchanged.
 */
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Wrapper;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	internal class NotchParametres
	{
		readonly PlateOpeningParamWrp notch;

		public NotchParametres(PlateOpeningParamWrp notch)
		{
			this.notch = notch;
		}

		/// <summary>
		/// A missing entry yields 0: if the parsed list has fewer items than the requested index,
		/// ElementAtOrDefault returns the default double.
		/// </summary>
		public double ParameterB => DataHelper.ParseToDoubles(notch.Param11, 1, null).ElementAtOrDefault(0);

		public double ParameterB1 => DataHelper.ParseToDoubles(notch.Param11, 1, null).ElementAtOrDefault(1);

		public double ParameterH => DataHelper.ParseToDoubles(notch.Param12, 1, null).ElementAtOrDefault(0);

		public double ParameterH1 => DataHelper.ParseToDoubles(notch.Param12, 1, null).ElementAtOrDefault(1);

		public double ParameterRadius => notch.Param3;
	}
}
