using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// The convertor of the MatReinforcementGFRP bar surface values
	/// into presentation values of the corresponding enum.
	/// Used in the list of GFRP reinforcements block.
	/// </summary>
	[ValueConversionAttribute(typeof(IMatReinforcementGFRP), typeof(String))]
	class MatReinforcementGFRPBlockConverter : IValueConverter
	{
		/// <summary>
		/// Convert bar surface enum values into presentation values.
		/// Used in the list of GFRP reinforcements block.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// Anything other than a GFRP reinforcement, including null, ends as empty text.
			IMatReinforcementGFRP mat = value as IMatReinforcementGFRP;
			if (mat != null)
			{
				// Only the "BarSurface" parameter is recognised; any other name gives empty text,
				// and a null parameter throws.
				if (parameter.Equals("BarSurface"))
				{
					// Surface values other than ribbed or smooth have no case and show as empty
					// text.
					switch (mat.BarSurface)
					{
						case ReinfBarSurface.Ribbed:
							return Properties.Resources.Ribbed;

						case ReinfBarSurface.Smooth:
							return Properties.Resources.Smooth;
					}
				}
			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
