using System;
using System.Globalization;
using System.Net;
using System.Windows.Data;
using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Converts a value kept in SI units to the display unit of its quantity (UnitDataControler).
	/// Parameter: null or "default" gives the number as text with the unit's decimals (callers cast
	/// the result to string whatever target type they pass); "signOnly" or "Unit" gives the unit sign,
	/// "htmlSign" the sign HTML-encoded; any other text is a number format. A text that is no number
	/// is a report column's header (the report passes the value converter as header converter): it
	/// comes back with its unit, "header [unit]". The base class is for dimensionless values.
	/// </summary>
	public class StraightConverter : IValueConverter
	{
		private readonly UnitItem fixedUnit;

		public StraightConverter()
		{
		}

		/// <summary>A converter bound to one unit, whatever the selected one is.</summary>
		protected StraightConverter(UnitItem fixedUnit)
		{
			this.fixedUnit = fixedUnit;
		}

		protected virtual UnitsEnum Quantity => UnitsEnum.Dimensionless;

		public UnitItem SelectedUnit => fixedUnit ?? UnitDataControler.Instance.UnitDataObject(Quantity).SelectedUnit;

		public string VerboseSymbol => SelectedUnit.Sign;

		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			UnitItem unit = SelectedUnit;
			string param = parameter as string;
			switch (param)
			{
				case "signOnly":
				case "Unit":
					return unit.Sign;
				case "htmlSign":
					return WebUtility.HtmlEncode(unit.Sign);
			}

			if (value == null)
			{
				return null;
			}

			culture = culture ?? CultureInfo.CurrentCulture;
			if (value is string header && !double.TryParse(header, NumberStyles.Float, culture, out _))
			{
				return $"{header} [{WebUtility.HtmlEncode(unit.Sign)}]";
			}

			double converted = unit.Convert(System.Convert.ToDouble(value, culture));
			if (!string.IsNullOrEmpty(param) && param != "default")
			{
				return converted.ToString(param, culture);
			}

			return converted.ToString("F" + unit.Decimals, culture);
		}

		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}

			culture = culture ?? CultureInfo.CurrentCulture;
			double number = value is string text ? double.Parse(text, NumberStyles.Float, culture) : System.Convert.ToDouble(value, culture);
			return SelectedUnit.ConvertBack(number);
		}
	}
}
