/*
 * Turns a Eurocode reinforcing-steel material into display text for one property, chosen by the
 * converter parameter string. Convert casts the bound value, checks six keys in sequence and
 * switches on the enum property whose key matches. Most cases return a localized resource string,
 * while Class returns the plain letters A, B or C. Anything unmatched, including a null or foreign
 * value, gives an empty string, and converting back is refused.
 */
using System;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
  /// <summary>
  /// Tells the WPF binding system that this converter maps a reinforcement material to a string.
  /// </summary>
  [ValueConversion(typeof(IMatReinforcementECEN), typeof(string))]
  public class MatReinforcementEc2BlockConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null value or any other type casts to null and goes straight to the empty-string return.
      IMatReinforcementECEN matReinforcementEc2 = value as IMatReinforcementECEN;
      if (matReinforcementEc2 != null)
      {
        // parameter must be non-null once value is a reinforcement material, because Equals is
        // called on it.
        if (parameter.Equals("Type"))
        {
          switch (matReinforcementEc2.Type)
          {
            case ReinfType.BarReinforcement: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Bars;
            case ReinfType.DecoiledRodsReinforcement: return GALVENO.UI.StructModel.Libraries.Properties.Resources.DecoiledRods;
            case ReinfType.WireFabricsReinforcement: return GALVENO.UI.StructModel.Libraries.Properties.Resources.WireFabrics;
            case ReinfType.LatticeGirdersReinforcement: return GALVENO.UI.StructModel.Libraries.Properties.Resources.LatticeGirders;
            // Unlike the other switches, an unknown Type returns the empty string at once instead
            // of breaking out. The result is the same as reaching the final return.
            default: 
              return string.Empty;
          }
        }
        if (parameter.Equals("BarSurface"))
        {
          switch (matReinforcementEc2.BarSurface)
          {
            case ReinfBarSurface.Smooth: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Smooth;
            case ReinfBarSurface.Ribbed: return GALVENO.UI.StructModel.Libraries.Properties.Resources.Ribbed;
            default:
              break;
          }
        }
        if (parameter.Equals("Class"))
        {
          // The class letters are literals, not resource lookups, so they read the same in every
          // culture.
          switch (matReinforcementEc2.Class)
          {
            case ReinfClass.A: return "A";
            case ReinfClass.B: return "B";
            case ReinfClass.C: return "C";
            default:
              break;
          }

        }
        if (parameter.Equals("Fabrication"))
        {
          switch (matReinforcementEc2.Fabrication)
          {
            case ReinfFabrication.HotRolled: return GALVENO.UI.StructModel.Libraries.Properties.Resources.HotRolled;
            case ReinfFabrication.ColdWorked: return GALVENO.UI.StructModel.Libraries.Properties.Resources.ColdWorked;
            default:
              break;
          }
        }
        if (parameter.Equals("DiagramType"))
        {
          switch (matReinforcementEc2.DiagramType)
          {
            case ReinfDiagramType.BilinerWithAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithAnInclinedTopBranch;
            case ReinfDiagramType.BilinerWithOutAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithOutAnInclinedTopBranch;
            default:
              break;
          }
        }
        // FireDiagramType has its own enum and its own resource strings, separate from DiagramType
        // above.
        if (parameter.Equals("FireDiagramType"))
        {
          switch (matReinforcementEc2.FireDiagramType)
          {
            case ReinfFireDiagramType.FireBilinerWithAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.FireBilinerWithAnInclinedTopBranch;
            case ReinfFireDiagramType.FireBilinerWithOutAnInclinedTopBranch: return GALVENO.UI.StructModel.Libraries.Properties.Resources.FireBilinerWithOutAnInclinedTopBranch;
            default:
              break;
          }
        }
      }

      // This is the common result for an unknown key, an enum value without a case, or a value of
      // the wrong type.
      return string.Empty;
    }

    /// <summary>
    /// A binding that writes back to the source throws NotSupportedException, so these bindings
    /// must be one-way.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
