/*
 * Rebuilds the scene's concrete block items: it removes the items recorded in the caller's cache
 * by the last run, then wraps each concrete block of the connection model in a view model and adds
 * it to both the target and the cache.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.SceneModel;
using SyneLin.Connections.Model;
using SyneLin.Connections.Preset.Scene3D;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    internal class AddConcreteBlock : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // An empty cache means there is nothing earlier to remove, so removal is skipped.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }
            foreach (IConcreteBlock concreteBlock in source.ConnectionOperations.ConnectionModel.ConcreteBlocks.Values)
            {
                ConcreteBlockVM concretePlateVM = new ConcreteBlockVM(concreteBlock);
                target.AddDataElement(concretePlateVM);
                // Recording each added item lets the next run remove exactly these before adding
                // new ones, so repeated runs don't leave duplicate blocks.
                cache.Add(concretePlateVM);
            }
        }
    }
}
