namespace PrideZa.SharedSettings.Models
{
	/// <summary>
	/// Marks the root type of a tree of shared settings; the keys of the settings are built from
	/// the property paths below it.
	/// </summary>
	public interface IRoot
	{
	}
}
