/*
 * Turns an SIA concrete material into display text for WPF bindings. The converter parameter
 * selects the property shown: aggregate type and diagram type map to localized resource strings,
 * and cement class maps to a single letter.
 */
using System;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

[ValueConversion(typeof(IMatConcreteSIA), typeof(string))]
internal class MatConcreteSIABlockConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value is IMatConcreteSIA concrete)
		{
			// The parameter is matched as an exact, case-sensitive string, so the binding's
			// ConverterParameter must be "AggregateType", "CementClass" or "DiagramType".
			if (parameter.Equals("AggregateType"))
			{
				switch (concrete.AggregateType)
				{
					case ConcAggregateTypeSIA.AlluvialGravel:
						return Properties.Resources.AlluvialGravel;
					case ConcAggregateTypeSIA.CrushedLimestone:
						return Properties.Resources.CrushedLimestone;
					case ConcAggregateTypeSIA.Micaceous:
						return Properties.Resources.Micaceous;
					default:
						break;
				}
			}
			else if (parameter.Equals("CementClass"))
			{
				switch (concrete.CementClass)
				{
					case ConcCementClassSIA.ClassS:
						return "S";
					case ConcCementClassSIA.ClassR:
						return "R";
					case ConcCementClassSIA.ClassN:
						return "N";
					default:
						break;
				}
			}
			else if (parameter.Equals("DiagramType"))
			{
				switch (concrete.DiagramType)
				{
					case ConcDiagramType.Bilinear:
						return Properties.Resources.Bilinear;
					case ConcDiagramType.Parabolic:
						return Properties.Resources.Parabolic;
					default:
						break;
				}
			}
		}
		// Reached for values that are not SIA concrete, for unrecognized parameters, and for enum
		// values with no case, so the bound text shows blank instead of failing.
		return string.Empty;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// Text cannot be turned back into a material, so bindings using this converter must be
		// one-way.
		throw new NotSupportedException();
	}
}
