namespace IdeaMidasCivilNXPlugin.Utils
{
	/// <summary>
	/// Factors from the units of the open MIDAS model to SI units (N, m).
	/// </summary>
	public interface IUnitConverter
	{
		double ForceUnit { get; }

		double LengthUnit { get; }
	}
}
