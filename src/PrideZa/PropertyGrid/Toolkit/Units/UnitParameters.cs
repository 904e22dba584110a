using System;
using PrideZa.PropertyGrid.Common;
using SyneLin.Common;

namespace PrideZa.PropertyGrid.Toolkit.Units
{
	/// <summary>
	/// Parameters of the unit a number of the grid is shown and entered in, and of converters that
	/// replace the unit's own formatting and parsing.
	/// </summary>
	public static class UnitParameters
	{
		public static readonly ParameterKey<TypeUnit> Unit = new ParameterKey<TypeUnit>(nameof(Unit));

		/// <summary>Formats the value, in place of the unit.</summary>
		public static readonly ParameterKey<Func<double, string>> UnitConvert = new ParameterKey<Func<double, string>>(nameof(UnitConvert));

		/// <summary>Reads the text back; null when it can't be read.</summary>
		public static readonly ParameterKey<Func<string, double?>> UnitConvertBack = new ParameterKey<Func<string, double?>>(nameof(UnitConvertBack));

		/// <summary>Formats the value in the given unit.</summary>
		public static readonly ParameterKey<Func<TypeUnit, double, string>> ExplicitUnitConvert = new ParameterKey<Func<TypeUnit, double, string>>(nameof(ExplicitUnitConvert));

		/// <summary>Reads the text in the given unit back; null when it can't be read.</summary>
		public static readonly ParameterKey<Func<TypeUnit, string, double?>> ExplicitUnitConvertBack = new ParameterKey<Func<TypeUnit, string, double?>>(nameof(ExplicitUnitConvertBack));
	}
}
