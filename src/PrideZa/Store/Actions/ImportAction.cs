/*
 * Passes the import result and CAD flag unchanged to BimAction.
 */
using PrideZa.Store.States;

namespace PrideZa.Store.Actions;

public class ImportAction : BimAction
{
	public ImportAction(BimImportResult bimImportResult, bool isCad)
		: base(bimImportResult, isCad) { }
}
