/*
 * Exposes WPF IValueConverter instances for engineering quantities through IUnitConverterWrapper,
 * with one property per quantity. Each property returns a specific converter class, so callers
 * bind to a quantity without naming the class behind it.
 */
using CI.Common.UnitConverters;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// UnitConverterWrapper is an adapter of some unit converters.
    /// </summary>
    public class UnitConverterWrapper : IUnitConverterWrapper
    {
        /// <summary>
        /// These are expression-bodied getters: every read builds a new converter, so callers never
        /// share an instance and two reads never give the same object.
        /// </summary>
        public IValueConverter ForceConverter => new ForceConverter();
        public IValueConverter StressConverter => new StressConverter();
        public IValueConverter ThicknessConverter => new ThicknessUnitConverter();
        public IValueConverter LengthConverter => new PLConverter();
        public IValueConverter AreaConverter => new PLLConverter();
        public IValueConverter CheckValueConverter => new CheckValueConverter();
        public IValueConverter AngleConverter => new AngleConverter();
        public IValueConverter CoeffConverter => new CoeffConverter();
        public IValueConverter TemperatureConverter => new TemperatureConverter();
        public IValueConverter ConverterLLL => new PLLLConverter();
        public IValueConverter ConverterLLLL => new PLLLLConverter();
        public IValueConverter BendMomentConverter => new BendMomentConverter();
        public IValueConverter F_LConverter => new F_LConverter();
        /// <summary>
        /// GeometryLengthConverter and LengthConverter return different converter classes.
        /// </summary>
        public IValueConverter GeometryLengthConverter => new GLConverter();
        public IValueConverter MassToVolumeConverter => new MassToVolumeConverter();
        public IValueConverter ShortTimeConverter => new ShortTimeConverter();
    }
}
