/*
 * Places a visible ConnectionCube marker at the center point of each connection in a steel
 * structure model that has no beams, no plates and no operations. Markers from the previous run
 * are first removed from the target through the caller-held cache. Each new marker is then both
 * appended to the target and recorded in that cache, so the next run can remove it again.
 */
using CI.DataModel;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    /// <summary>
    /// DiskQueue
    /// </summary>
    class DiskQueue : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <inheritdoc/>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Clearing first keeps repeated runs from stacking duplicate markers, and the cache is
            // emptied only after its items have been removed from the target.
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                cache.Clear();
            }

            if (source.Model is ISteelStructureModel steelModel)
            {
                foreach (IConnInSubstructModel connection in steelModel.Geometry.Connections)
                {
                    if (connection.Beams.Count <= 0)
                    {
                        if (connection.AllPlates.Count <= 0)
                        {
                            if (connection.Operations.Count <= 0)
                            {
                                ConnectionCube connectionCube = new ConnectionCube
                                {
                                    Position = connection.ConnectionPoint.Center,
                                    IsVisible = true
                                };
                                target.AppendHierarchyChild(connectionCube);
                                cache.Add(connectionCube);
                            }
                        }
                    }
                }
            }
        }
    }
}
