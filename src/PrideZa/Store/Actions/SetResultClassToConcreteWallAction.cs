/*
 * Produces a storage snapshot in which one or several concrete walls carry the given result class.
 * It keeps the storage returned by the structural model service.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Services;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.Store.Actions;

public sealed class SetResultClassToConcreteWallAction : SetStorageAction
{
	public SetResultClassToConcreteWallAction(IStructuralModelService service,
		SMemberModel.ContainerStorageImmutable currentStorage,
		IConcreteWall concreteWall,
		IResultClass resultClass)
	{
		this.Storage = service.SetResultClassToConcreteWall(currentStorage, concreteWall, resultClass);
	}

	public SetResultClassToConcreteWallAction(IStructuralModelService service,
		SMemberModel.ContainerStorageImmutable currentStorage,
		IEnumerable<IConcreteWall> concreteWalls,
		IResultClass resultClass)
	{
		var storage = currentStorage;
		foreach (var wall in concreteWalls)
		{
			// Each call receives the previous call's result, so changes made for earlier walls are
			// kept. With no walls, Storage equals currentStorage.
			storage = service.SetResultClassToConcreteWall(storage, wall, resultClass);
		}

		this.Storage = storage;
	}
}
