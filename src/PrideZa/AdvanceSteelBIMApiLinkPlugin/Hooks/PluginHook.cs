/*
 * Wraps an import in one Advance Steel transaction held in a field: EnterImport starts it and
 * ExitImport commits and then disposes that same transaction, so the two calls must come in pairs
 * and in that order.
 */
using Autodesk.AdvanceSteel.CADAccess;
using SyneLin.OpenModel;
using PrideZa.BimApiLink.Hooks;
using PrideZa.Plugin;
using PrideZa.Public;
using TransactionManager = Autodesk.AdvanceSteel.CADAccess.TransactionManager;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.Hooks
{
	public class PluginHook : IPluginHook
	{
		private Transaction _transaction;

		public PluginHook()
		{
		}

		public void EnterImport(CountryCode countryCode)
		{
			var a = ModelClient.UsedIdsSet;
			_transaction = TransactionManager.StartTransaction();
		}

		public void EnterImportSelection(RequestedItemsType requestedType)
		{
		}

		public void ExitImport(CountryCode countryCode)
		{
			_transaction.Commit();
			_transaction.Dispose();
			var a = ModelClient.UsedIdsSet;
		}

		public void ExitImportSelection(RequestedItemsType requestedType)
		{
		}
	}
}
