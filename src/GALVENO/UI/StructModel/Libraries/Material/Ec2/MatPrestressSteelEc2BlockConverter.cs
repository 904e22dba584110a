/*
 * Turns a Eurocode prestressing-steel material into display text for one of its properties, chosen
 * by the binding's converter parameter. Convert casts the bound value, then tests the parameter
 * against five keys in turn. For the key that matches, it switches on the matching enum property
 * and returns a localized string from the library's resource table. Any other input, such as a
 * different value type, an unknown key or an enum value without a case, yields an empty string.
 * Conversion runs one way only.
 */
using System;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
  /// <summary>
  /// Tells the WPF binding system that this converter maps a prestressing-steel material to a
  /// string.
  /// </summary>
  [ValueConversion(typeof(IMatPrestressSteelECEN), typeof(string))]
  class MatPrestressSteelEc2BlockConverter : IValueConverter
  {
    #region IValueConverter Members

    /// <summary>
    /// Returns the resource text for the property named by parameter. For example, parameter "Type"
    /// on a material whose Type is Strand returns the Strand resource string. Every unmatched path
    /// returns an empty string rather than null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The as-cast gives null for a null value or for any other type, which skips every lookup
      // and falls through to the empty-string return.
      IMatPrestressSteelECEN matPrestressSteelEc2 = value as IMatPrestressSteelECEN;
      if (matPrestressSteelEc2 != null)
      {
        // parameter is dereferenced here, so it must be non-null whenever value is a prestressing
        // steel. A parameter that is not a string never equals any key and yields an empty string.
        if (parameter.Equals("Type"))
        {
          switch (matPrestressSteelEc2.Type)
          {
            case PrestressSteelType.PlainRoundWire: return GALVENO.UI.StructModel.Libraries.Properties.Resources.PlainRoundWire;
            case PrestressSteelType.IndentedWire: return GALVENO.UI.StructModel.Libraries.Properties.Resources.IndentedWire;
            case PrestressSteelType.Strand: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Strand;
            case PrestressSteelType.CompactedStrand: return GALVENO.UI.StructModel.Libraries.Properties.Resources.CompactedStrand;
            case PrestressSteelType.PlainRoundBar: return GALVENO.UI.StructModel.Libraries.Properties.Resources.PlainRoundBar;
            case PrestressSteelType.RibbedBar: return GALVENO.UI.StructModel.Libraries.Properties.Resources.RibbedBar;
            // An unlisted Type value breaks out of the switch. The later key tests cannot match a
            // parameter already equal to "Type", so control ends at the empty-string return.
            default:
              break;
          }
        }
        if (parameter.Equals("SurfaceCharacteristic"))
        {
          switch (matPrestressSteelEc2.SurfaceCharacteristic)
          {
            case SurfaceCharacteristicType.Plain: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Plain;
            case SurfaceCharacteristicType.Indented: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Indented;
            case SurfaceCharacteristicType.Ribbed: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Ribbed;
            default: 
              break;
          }
        }
        if (parameter.Equals("RelaxationClass"))
        {
          switch (matPrestressSteelEc2.RelaxationClass)
          {
            case RelaxationClassType.Class1: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Class1;
            case RelaxationClassType.Class2: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Class2;
            case RelaxationClassType.Class3: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Class3;
            default:
              break;
          }

        }
        if (parameter.Equals("Production"))
        {
          switch (matPrestressSteelEc2.Production)
          {
            case ProductionType.HotRolledAndProcessed: return GALVENO.UI.StructModel.Libraries.Properties.Resources.HotRolledAndProcessed;
            case ProductionType.Patented: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Patented;
            case ProductionType.ColdDrawn: return GALVENO.UI.StructModel.Libraries.Properties.Resources.ColdDrawn;
            case ProductionType.StressRelieved: return GALVENO.UI.StructModel.Libraries.Properties.Resources.StressRelieved;
            case ProductionType.LowRelaxation: return GALVENO.UI.StructModel.Libraries.Properties.Resources.LowRelaxation;
            default:
              break;
          }
        }
        // Uses the same diagram enum and resource strings as the DiagramType case in the
        // reinforcement converter.
        if (parameter.Equals("DiagramType"))
        {
          switch (matPrestressSteelEc2.DiagramType)
          {
            case ReinfDiagramType.BilinerWithAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithAnInclinedTopBranch;
            case ReinfDiagramType.BilinerWithOutAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithOutAnInclinedTopBranch;
            default:
              break;
          }
        }
      }

      // This is the shared fallback for every unmatched case, so the bound text shows blank
      // instead of failing.
      return string.Empty;
    }

    /// <summary>
    /// Only one-way binding is supported. Any binding that pushes edited text back to the source
    /// raises NotSupportedException here.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion
  }
}
