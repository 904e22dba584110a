using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using SyneLin;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// Changes the structure model of the connection project: each change is made on a copy of the
	/// storage given, and the copy is returned for the store to take.
	/// </summary>
	public interface IStructuralModelService
	{
		/// <summary>A copy of the storage in which the connection point takes the result class.</summary>
		ContainerStorageImmutable AddResultClassToConnectionPoint(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass);

		/// <summary>A copy of the storage in which the connection point no longer has the result class.</summary>
		ContainerStorageImmutable RemoveResultClassFromConnectionPoint(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass);

		/// <summary>A copy of the storage in which the concrete wall takes the result class.</summary>
		ContainerStorageImmutable SetResultClassToConcreteWall(ContainerStorageImmutable currentStorage, IConcreteWall concreteWall, IResultClass resultClass);

		/// <summary>A new connection point at the node joining the items given, and a copy of the storage that holds it.</summary>
		(IConnectionPoint connectionPoint, ContainerStorageImmutable storage) CreateConnectionPoint(ContainerStorageImmutable currentStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project);
	}
}
