using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace ConModeler.ConnectionPlugIn
{
	public partial interface IConnItemPersitence
	{
		/// <summary>
		/// Steel settings the connection is checked with.
		/// </summary>
		ISteelSettingsProvider SteelSettingsProvider { get; }
	}
}
