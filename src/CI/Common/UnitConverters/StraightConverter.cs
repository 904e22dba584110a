using System;
using System.Globalization;
using System.Net;
using System.Windows.Data;
using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Converts a value kept in SI units to the display unit of its quantity (UnitDataControler).
	/// Parameter: null or "default" gives the number (a double for typeof(double), else text with the
	/// unit's decimals); "signOnly" or "Unit" gives the unit sign, "htmlSign" the sign HTML-encoded;
	/// any other text is a number format. The base class is for dimensionless values.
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
			double converted = unit.Convert(System.Convert.ToDouble(value, culture));
			if (!string.IsNullOrEmpty(param) && param != "default")
			{
				return converted.ToString(param, culture);
			}

			if (targetType == typeof(double))
			{
				return converted;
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
