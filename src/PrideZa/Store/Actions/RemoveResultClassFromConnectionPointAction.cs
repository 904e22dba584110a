/*
 * Mirrors the add action: the constructor sets Storage to what the structural model service
 * returns for removing the result class from the connection point in the given storage.
 */
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public sealed class RemoveResultClassFromConnectionPointAction : SetStorageAction
	{
		public RemoveResultClassFromConnectionPointAction(
			IStructuralModelService service,
			ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint,
			IResultClass resultClass)
		{
			Storage = service.RemoveResultClassFromConnectionPoint(currentStorage, connectionPoint, resultClass);
		}
	}
}
