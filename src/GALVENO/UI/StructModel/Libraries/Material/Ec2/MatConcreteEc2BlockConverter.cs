/*
 * Turns an ECEN concrete material into display text for one property, picked by the binding's
 * converter parameter, so WPF views can show aggregate type, cement class, stress diagram, fire
 * diagram or silica fume. Convert checks that the value is an IMatConcreteECEN, compares the
 * parameter with five fixed names in turn, and maps the matching enum or flag to a resource string
 * or a letter. Conversion runs one way only.
 */
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material;
using System;
using System.Globalization;
using C=GALVENO.UI.StructModel.Libraries.Properties.Resources;
using CI.Common;
using System.Windows.Data;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
	[ValueConversion(typeof (IMatConcreteECEN), typeof (string))]
	public class MatConcreteEc2BlockConverter : IValueConverter
	{
	    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	    {
	        if (value is IMatConcreteECEN mat)
			{
				// The parameter must be non-null, since Equals is called on it directly; it is
				// compared against plain strings such as "AggregateType".
				if (parameter.Equals("AggregateType"))
	            {
	                switch (mat.AggregateType)
	                {
						case ConcAggregateType.Quartzite: return C.Quartzite;
						case ConcAggregateType.Limestone: return C.Limestone;
	                    case ConcAggregateType.Sandstone: return C.Sandstone;
	                    case ConcAggregateType.Basalt: return C.Basalt;
	                    
						// Any aggregate type not listed above shows as blank rather than failing.
						default:
	                        return string.Empty;
	                }
	            }

	            if (parameter.Equals("CementClass"))
	            {
	                switch (mat.CementClass)
	                {
						// Cement classes are returned as literal letters, not through the
						// resources, so they read the same in every culture.
						case ConcCementClass.S: return  "S";
	                    case ConcCementClass.R: return "R";
	                    case ConcCementClass.N: return "N";
						default:
	                        return string.Empty;
	                }
	            }

                if (parameter.Equals("DiagramType"))
                {
                    switch (mat.DiagramType)
                    {
						case ConcDiagramType.Bilinear: return C.Bilinear;
                        case ConcDiagramType.Parabolic: return C.Parabolic;
                        default:
                            return string.Empty;
                    }
                }
                if (parameter.Equals("FireDiagramType"))
                {
                    switch (mat.FireDiagramType)
                    {
						case ConcFireDiagramType.ByCodeWithAutomaticTemperature: return C.ByCodeWithAutomaticTemperature;
                        case ConcFireDiagramType.ByCodeWithFixedTemperature: return C.ByCodeWithFixedTemperature;
                        default:
                            return string.Empty;
                    }
                }

                if (parameter.Equals("SilicaFume"))
                {
                    // The flag maps to the localized Yes or No texts.
                    if (mat.SilicaFume)
                        return C.Yes;
                    return C.No;
                }

            }
			// Reached when the value is not a concrete material or the parameter matches none of
			// the five names; for example, a parameter of "Density" gives an empty string.
			return string.Empty;
		}

	    /// <summary>
	    /// Reverse conversion is unsupported, so a two-way binding that writes back through this
	    /// converter hits the exception below.
	    /// </summary>
	    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	        throw new System.NotImplementedException();
	    }
	}
}
