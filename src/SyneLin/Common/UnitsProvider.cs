using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.Common
{
    /// <summary>
    /// Metric units of the suite: values are stored in SI units (m, rad, N) and shown in mm, degrees
    /// and kN.
    /// </summary>
    public class UnitsProvider : IUnitsProvider
    {
        public UnitsProvider()
        {
            var mm = new UnitData("mm", 1000.0);
            Units = new Dictionary<TypeUnit, IUnitData>
            {
                [TypeUnit.None] = new UnitData(string.Empty, 1.0),
                [TypeUnit.Length] = mm,
                [TypeUnit.Dimension] = mm,
                [TypeUnit.Distance] = mm,
                [TypeUnit.Height] = mm,
                [TypeUnit.Shorter] = mm,
                [TypeUnit.mm] = mm,
                [TypeUnit.ResultDim1D] = mm,
                [TypeUnit.Angle] = new UnitData("°", 180.0 / Math.PI),
                [TypeUnit.Force] = new UnitData("kN", 0.001),
            };
        }

        public IDictionary<TypeUnit, IUnitData> Units { get; }

        /// <summary>A unit shown as the stored value times a factor.</summary>
        private sealed class UnitData : IUnitData, IValueConverter
        {
            private readonly double factor;

            public UnitData(string shortCut, double factor)
            {
                ShortCut = shortCut;
                this.factor = factor;
            }

            public IValueConverter Converter => this;

            public string ShortCut { get; }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * factor;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return System.Convert.ToDouble(value, culture ?? CultureInfo.InvariantCulture) / factor;
            }
        }
    }
}
