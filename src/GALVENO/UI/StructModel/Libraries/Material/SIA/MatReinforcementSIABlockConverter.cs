/*
 * Turns a reinforcement material into display text for one of its properties in WPF bindings, with
 * the converter parameter naming which property to show. Convert casts the bound value, then tests
 * the parameter against five fixed names in turn and maps that property's enum value to a
 * localized resource string, or to a letter for the class. Conversion only runs one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA
{
    [ValueConversion(typeof(IMatReinforcementSIA), typeof(string))]
    internal class MatReinforcementSIABlockConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast gives null for any other object type, so such values skip every branch
            // and end as an empty string.
            IMatReinforcementSIA ssValue = value as IMatReinforcementSIA;

            // Matching is case-sensitive string equality on the parameter, which must be non-null
            // whenever the value is a reinforcement, since Equals is called on it.
            if (ssValue != null && parameter.Equals("Type"))
                switch (ssValue.Type)
                {
                    case ReinfTypeSIA.Bars:
                        return Properties.Resources.Bars;
                    case ReinfTypeSIA.DecoiledRod:
                        return Properties.Resources.DecoiledRods;
                    case ReinfTypeSIA.WireFabrics:
                        return Properties.Resources.WireFabrics;
                    case ReinfTypeSIA.LatticeGirders:
                        return Properties.Resources.LatticeGirders;                        
                    default:
                        return string.Empty;
                }

            // Unlike the Type switch, this and the later switches have no default, so an unmatched
            // enum value falls through the remaining checks, whose names differ, to the final
            // empty string.
            if (ssValue != null && parameter.Equals("BarSurface"))
                switch (ssValue.BarSurface)
                {
                    case ReinfBarSurface.Smooth:
                        return Properties.Resources.Smooth;
                    case ReinfBarSurface.Ribbed:
                        return Properties.Resources.Ribbed;
                }

            if (ssValue != null && parameter.Equals("Class"))
                switch (ssValue.Class)
                {
                    case ReinfClassSIA.A:
                        // Class letters are fixed literals rather than resource strings, so they
                        // read the same in every culture.
                        return "A";
                    case ReinfClassSIA.B:
                        return "B";
                    case ReinfClassSIA.C:
                        return "C";
                }

            if (ssValue != null && parameter.Equals("Fabrication"))
                switch (ssValue.Fabrication)
                {
                    case ReinfFabricationSIA.HotRolled:
                        return Properties.Resources.HotRolled;
                    case ReinfFabricationSIA.ColdWorked:
                        return Properties.Resources.ColdWorked;
                }

            if (ssValue != null && parameter.Equals("DiagramType"))
                switch (ssValue.DiagramType)
                {
                    case ReinfDiagramType.BilinerWithAnInclinedTopBranch:
                        return Properties.Resources.BilinerWithAnInclinedTopBranch;
                    case ReinfDiagramType.BilinerWithOutAnInclinedTopBranch:
                        return Properties.Resources.BilinerWithOutAnInclinedTopBranch;
                }

            // Reached for an unknown parameter name, a value that is not a reinforcement, or an
            // enum member not listed above.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding that writes back through this converter throws here, so it only suits
            // one-way display bindings.
            throw new System.NotSupportedException();
        }

        #endregion
    }    
}
