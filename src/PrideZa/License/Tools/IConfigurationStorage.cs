namespace PrideZa.License.Tools
{
	/// <summary>Loads the user's licence options.</summary>
	public interface IConfigurationStorage
	{
		IConfigurationOptionsV2 LoadConfigurationOptions();
	}
}
