/*
 * Fills the scene with every weld of every member in the substructure of the presentation's steel
 * model, after removing the items the previous run left, which it tracks in the cache list.
 */
using CI.DataModel;
using ConModeler;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;

namespace PrideZa.SMember
{
    internal class StubInvoker : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                cache.Clear();
            }
            // When the model is not a steel structure model or has no geometry, only the cleanup
            // above happens.
            ISteelStructureModel builder = source.Model as ISteelStructureModel;
            if (builder?.Geometry != null)
            {
                foreach (IMemberInSubstructureModel model in builder.Geometry.MembersInSubstructure)
                {
                    foreach (IWeld weld in model.Welds.Values)
                    {
                        target.AddItem(weld as IModelItem);
                        cache.Add(weld as IModelItem);
                    }
                }
            }
        }
    }
}
