using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The unit converters the formula generators and detailing messages format their values with.
	/// </summary>
	public interface IUnitConverterWrapper
	{
		IValueConverter ForceConverter { get; }
		IValueConverter StressConverter { get; }
		IValueConverter ThicknessConverter { get; }
		IValueConverter LengthConverter { get; }
		IValueConverter AreaConverter { get; }
		IValueConverter CheckValueConverter { get; }
		IValueConverter AngleConverter { get; }
		IValueConverter CoeffConverter { get; }
		IValueConverter TemperatureConverter { get; }
		IValueConverter ConverterLLL { get; }
		IValueConverter ConverterLLLL { get; }
		IValueConverter BendMomentConverter { get; }
		IValueConverter F_LConverter { get; }
		IValueConverter GeometryLengthConverter { get; }
		IValueConverter MassToVolumeConverter { get; }
		IValueConverter ShortTimeConverter { get; }
	}
}
