/*
 * Rebuilds the target model's set of flagged beams on each call. Items recorded in the cache by
 * the previous call are removed first. Then every connected beam in the steel model's substructure
 * members is added to both the target and the cache, if it has the 0x40000000 OperationId bit and
 * a Member.
 */
using System.Collections.Generic;
using CI.DataModel;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
    internal class ControlResolver : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                // Clearing after the removal keeps the cache holding only this call's additions,
                // so a later call does not remove the same items twice.
                cache.Clear();
            }

            ISteelStructureModel steelModel = source.Model as ISteelStructureModel;
            if (steelModel.Geometry != null)
            {
                foreach (IMemberInSubstructureModel memberInSubstructure in steelModel.Geometry.MembersInSubstructure)
                {
                    foreach (IConnectedBeam beam in memberInSubstructure.Beams.Values)
                    {
                        // Only beams with this flag bit set are added. The test is "> 0", so no
                        // other bit of OperationId has any effect here.
                        if ((beam.OperationId & 0x40000000) > 0)
                        {
                            if (beam.Member != null)
                            {
                                target.AddItem(beam as IModelItem);
                                cache.Add(beam as IModelItem);
                            }
                        }
                    }
                }
            }
        }
    }
}
