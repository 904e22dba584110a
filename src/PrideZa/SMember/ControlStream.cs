using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
    /// <summary>
    /// Provides method for adding connection plates of the members to scene.
    /// </summary>
    /// <seealso cref="ISceneBuilderTask{IPresentationData, SMemberSceneBuilderSetup}" />
    internal class ControlStream : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Bit flag tested against the beam operation id; a beam whose operation id has this bit set gets its
        /// plates added here, all other beams are skipped.
        /// </summary>
        private const int NotVisualizedOrigin = 0x40000000;

        #region Public Methods

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="source">The presenter data from which should be builded.</param>
        /// <param name="setup"> The setup.</param>
        /// <param name="target">The target data model, where builded data will be added.</param>
        /// <param name="cache">The cache of items, which was created in previous task.</param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Items added by the previous run are removed from the target first, so rebuilding
            // never leaves duplicates in the scene.
            if (cache.Any())
            {
                target.Remove(cache);
                cache.Clear();
            }

            // get the currently shown substructure
            ISteelStructureModel model = source.Model as ISteelStructureModel;
            // A null active substructure leaves the scene empty after the clear above.
            var substructureToShow = model.Geometry;

            // if some substructure is exist
            if (substructureToShow != null)
            {
                // get the members in the substructure and show them
                foreach (IMemberInSubstructureModel memberInSubstructureModel in substructureToShow.MembersInSubstructure)
                {
                    // get the connection objects (plates) and show them
                    foreach (IConnectionPart item in memberInSubstructureModel.Parts.Values)
                    {
                        // get the shown data
                        IPlate plate = item as IPlate;
                        // Only plates are shown; other connection parts are ignored by this task.
                        if (plate != null)
                        {
                            //add model item to the data model
                            target.Add(plate as IModelItem);

                            //add this model item to the list of cached model items 
                            cache.Add(plate as IModelItem);
                        }
                    }
                    
                    foreach (IConnectedBeam beam in memberInSubstructureModel.Beams.Values)
                    {
                        // Bitwise test: any beam with the flag bit set passes, whatever its other
                        // operation id bits are.
                        if ((beam.OperationId & NotVisualizedOrigin) > 0)
                        {
                            // get the connection objects (plates) and show them
                            foreach (KeyValuePair<int, IPlate> plate in beam.Plates)
                            {
                                target.Add(plate.Value as IModelItem);

                                //add this model item to the list of cached model items 
                                cache.Add(plate.Value as IModelItem);
                            }
                        }
                    }
                }
            }

        }
        #endregion Public Methods
    }
}
