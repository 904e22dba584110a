/*
 * Adds one connection cube per connection point to the 3D scene and marks whether it is shown flat
 * or allows position adjustment. For each point it asks the module service for the project item
 * tied to the connection, reads the operation data stored on that item as Base64, and derives the
 * cube's mode from it. Each cube goes into both the target model and the shared cache so later
 * scene builder tasks can use it.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.Loading;
using CI.ServicesPresentation;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements.DesignMemberTools;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter;
using SyneLin.Log;
using SyneLin.Presentation;
using SyneLin.Presentation.Scene3D;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using PrideZa.Plugin;
using PrideZa.Services;
using PrideZa.Services.Common;
using PrideZa.Store.Presentation;

namespace PrideZa.Services.Scene3D
{
	public class AddConnectionPoints : SyneLin.Presentation.Scene3D.ISceneBuilderTask<PrideZa.Store.Presentation.IPresentationData, PrideZa.Store.Presentation.SceneBuilderSetup>
	{
		private PrideZa.AppAutomation.IModuleService moduleService;
		public AddConnectionPoints(PrideZa.AppAutomation.IModuleService moduleService)
		{
			this.moduleService = moduleService;
		}
		public void ExecuteTask(PrideZa.Store.Presentation.IPresentationData source, PrideZa.Store.Presentation.SceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
		{
			// When earlier tasks have already filled the cache, its structure members and
			// structural layers are passed to the setup's caching helpers before new items are
			// added.
			if (cache.Count > 0)
			{
				SceneBuilderSetup.CacheStructureMembers(target, cache);
				SceneBuilderSetup.CacheStructuralLayers(cache);
			}
			CI.DataModel.IContainerStorage targetContainer = source.GetContainerStorage();
			if ((targetContainer != null) && targetContainer.TryGetContainer<IConnectionPoint>(out var cpContainer))
			{
				foreach (var cp in cpContainer)
				{
					var projItemObj = moduleService.GetElement(SceneBuilderSetup.GetConnectionGuid(source), cp, true);
					var projItem = projItemObj as PrideZa.Modules.ProjItemConnectionData;
					var opDataDictionary = (projItem != null)
											 ? ConnointServices.ConvertOpDataFromBase64(projItem.OpDataBase64)
											 : null;
					bool? ipReversed = (projItem != null) ? (bool?)BinaryCoder.DeserializeObject<bool>(projItem.OpDataBase64) : null;
					// Adjustment needs all four conditions: a project item, decoded operation
					// data, at least one enabled command, and a reversed flag of true; a null flag
					// counts as false.
					bool allowPosAdjustment = (projItem != null)
						&& (opDataDictionary != null)
						&& opDataDictionary.Values.Any<OpCommandData>(x => x.Enabled)
						&& (ipReversed ?? false);
					var cube = new ConnectionCube();
					SceneBuilderSetup.MarkCube(cube, cp);

					// The cube is 2D exactly when position adjustment is not allowed.
					cube.Is2D = !allowPosAdjustment;

					// The cube is added to the target model and also appended to the cache, so
					// later tasks see it.
					target.AddItem(cube);
					cache.Add(cube);
				}
			}
		}
	}
}
