using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// Converter of MatConcrete specialisation GFRP to a property of this specialisation,
	/// or to a string.
	/// Used in the list of GFRP concretes block.
	/// </summary>
	[ValueConversionAttribute(typeof(IMatConcreteGFRP), typeof(String))]
	class MatConcreteGFRPBlockConverter : IValueConverter
	{
		/// <summary>
		/// Convert MatConcrete to either a property, or to a text.
		/// Used in the list of GFRP concretes block.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// A value that is null or not a GFRP concrete falls through to empty text rather than
			// failing the binding.
			IMatConcreteGFRP mat = value as IMatConcreteGFRP;
			if (mat != null)
			{
				// convert the material to text
				if (parameter.Equals("AggregateType"))
				{
					// Enum members without a case, including future ones, fall out of the switch
					// and show as empty text.
					switch (mat.AggregateType)
					{
						case ConcAggregateTypeGFRP.SiliceousQuartzite:
							return Properties.Resources.Quartzite;

						case ConcAggregateTypeGFRP.CorundumLimestone:
							return Properties.Resources.Limestone;

						case ConcAggregateTypeGFRP.CorundumSandstone:
							return Properties.Resources.Sandstone;

						case ConcAggregateTypeGFRP.BasalticBalast:
							return Properties.Resources.Basalt;
					}
				}
				else if (parameter.Equals("CementClass"))
				{
					switch (mat.CementClass)
					{
						// Cement class letters are shown as fixed text and are not localised,
						// unlike the other properties.
						case ConcCementClassGFRP.S:
							return "S";

						case ConcCementClassGFRP.R:
							return "R";

						case ConcCementClassGFRP.N:
							return "N";
					}
				}
				else if (parameter.Equals("DiagramType"))
				{
					switch (mat.DiagramType)
					{
						case ConcDiagramType.Bilinear:
							return Properties.Resources.Bilinear;

						case ConcDiagramType.Parabolic:
							return Properties.Resources.Parabolic;
					}
				}
			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The lists are display only, so converting text back to a material is refused.
			throw new NotSupportedException();
		}
	}
}
