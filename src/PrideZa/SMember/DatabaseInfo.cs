/*
 * Rebuilds the scene's node markers: it first removes whatever it added on the previous run, using
 * the cache list as the record, then wraps every point in the model's point container in a
 * StructureNodeVM and adds each one to both the target and the cache.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Presentation.Scene3D;
using SyneLin.ConnectionPresenter;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	internal class DatabaseInfo : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.Remove(cache);
				cache.Clear();
			}
			if (source.Model.TryGetContainer<IPoint3D>(out var container))
			{
				// One transformation instance is shared by every node created in this pass.
				Matrix44 transformation = new Matrix44();
				foreach (IPoint3D item in container)
				{
					IModelItem modelItem = item as IModelItem;
					string text = modelItem.Name;
					// A point without a name is labelled with its numeric id, so a point with id
					// 17 shows as "17".
					if (string.IsNullOrEmpty(text))
					{
						int id = modelItem.Id;
						text = id.ToString();
					}
					StructureNodeVM nodeVM = new StructureNodeVM();
					nodeVM.Id = modelItem.Id;
					nodeVM.Point = item;
					nodeVM.Transformation = transformation;
					nodeVM.Name = text;
					StructureNodeVM item2 = nodeVM;
					target.Add(item2);
					cache.Add(item2);
				}
			}
		}
	}
}
