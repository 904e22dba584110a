namespace PrideZa.ConnectionBasicTypes.SharedSettings
{
	/// <summary>
	/// Gives the steel shared settings of the project, as the settings model of the design code asked
	/// for (Steel, SteelEN, SteelUS ...).
	/// </summary>
	public interface ISteelSettingsProvider
	{
		T Get<T>();
	}
}
