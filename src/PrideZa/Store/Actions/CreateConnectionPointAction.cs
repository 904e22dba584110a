/*
 * Builds an action that adds one or more connection points to an immutable storage snapshot. For
 * each point, the structural model service returns the point and a new snapshot, which becomes
 * Storage. The connection project creator is then awaited for that point.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using SyneLin;

namespace PrideZa.Store.Actions;

public class CreateConnectionPointAction : SetStorageAction
{
	/// <summary>
	/// Filled in creation order, one entry per created point.
	/// </summary>
	public List<IConnectionPoint> NewConnectionPoints { get; private set; } = new List<IConnectionPoint>();

	/// <summary>
	/// Private so instances come only from CreateAsync, because creation awaits the project creator
	/// and a constructor cannot await.
	/// </summary>
	private CreateConnectionPointAction()
	{
	}

	public static async Task<CreateConnectionPointAction> CreateAsync(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, SMemberModel.ContainerStorageImmutable currentStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project)
	{
		var createConnectionPointAction = new CreateConnectionPointAction();
		var cp = await createConnectionPointAction.CreateNewConnectionAsync(structModelService, conProjectCreator, currentStorage, node, connectedItems, project);
		createConnectionPointAction.NewConnectionPoints.Add(cp);
		return createConnectionPointAction;
	}

	public static async Task<CreateConnectionPointAction> CreateAsync(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, SMemberModel.ContainerStorageImmutable currentStorage, List<(IPoint3D,List<IModelItem>)> newPoints, IIdeaProject project)
	{
		// Storage starts at currentStorage and is passed in for each point, so every point builds
		// on the previous one's snapshot. An empty list returns the input storage and no points.
		var action = new CreateConnectionPointAction()
		{
			Storage = currentStorage
		};

		foreach (var newPoint in newPoints)
		{
			IConnectionPoint cp = await action.CreateNewConnectionAsync(structModelService, conProjectCreator, action.Storage, newPoint.Item1, newPoint.Item2, project);
			action.NewConnectionPoints.Add(cp);
		}

		return action;
	}

	private async Task<IConnectionPoint> CreateNewConnectionAsync(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, SMemberModel.ContainerStorageImmutable currentStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project)
	{
		(IConnectionPoint cp, SMemberModel.ContainerStorageImmutable newStorage) = structModelService.CreateConnectionPoint(currentStorage,
																										node,
																										connectedItems,
																										project);
		// Assigned before the await, so Storage already holds the new point, and the creator gets
		// that same snapshot.
		Storage = newStorage;
		await conProjectCreator.CreateIdeaConInConnectionPointAsync(project, newStorage, cp, false);
		return cp;

	}
}
