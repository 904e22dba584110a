namespace PrideZa.BimApiLink.Hooks
{
	using PrideZa.Plugin;
	using SyneLin.OpenModel;

	/// <summary>
	/// Lets a host link act around an import: before and after the whole import and around the
	/// user's selection of the items to import.
	/// </summary>
	public interface IPluginHook
	{
		void EnterImport(CountryCode countryCode);

		void ExitImport(CountryCode countryCode);

		void EnterImportSelection(RequestedItemsType requestedType);

		void ExitImportSelection(RequestedItemsType requestedType);
	}
}
