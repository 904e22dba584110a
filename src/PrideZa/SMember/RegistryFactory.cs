using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
    /// <summary>
    /// Provides method for adding points, connections grouped as a one solid and connected plates to scene.
    /// </summary>
    /// <seealso cref="ISceneBuilderTask{IPresentationData, SMemberSceneBuilderSetup}" />
    internal class RegistryFactory : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Bit flag of the beam type; a member beam with this bit set contributes no plates or mesh
        /// elements.
        /// </summary>
        private const BeamType HiddenBeamType = (BeamType)64;

        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Previous results are removed and the cache emptied before rebuilding, so a repeated
            // run does not add items twice.
            if (cache.Any())
            {
                target.Remove(cache);
                cache.Clear();
            }

            // Points are optional: without a point container this step adds nothing and the rest
            // still runs.
            if(source.Model.TryGetContainer(out IContainer<IPoint3D> points))
            {
                foreach (var point in points)
                {
                    //add model item to the data model
                    target.Add(point as IModelItem);

                    //add this model item to the list of cached model items 
                    cache.Add(point as IModelItem);
                }

            }

            // get the currently shown substructure
            ISteelStructureModel model = source.Model as ISteelStructureModel;

            // group all parts of each connection to one element
            foreach (IConnInSubstructModel connection in model.Geometry.Connections)
            {
                // One group per connection, identified by the connection point id, so the whole
                // connection is added and cached as a single element.
                GroupElement connectionGroup = new GroupElement { Id = connection.ConnectionPoint.Id };

                foreach (KeyValuePair<int, IConnectedBeam> beam in connection.Beams)
                {
                    // Beams that are members in the substructure are left out of the group; they
                    // are drawn by the member loop below. The null check runs after IsVisible has
                    // already been read.
                    if (beam.Value.IsVisible && !(beam.Value is MemberInSubstructure) && beam.Value != null)
                    {
                        foreach (KeyValuePair<int, IPlate> plate in beam.Value.Plates)
                        {
                            connectionGroup.Items.Add(plate.Value as IModelItem);

                            // Mesh elements join the group only when the mesh is not hidden and
                            // the plate is a 2D member.
                            if (!setup.DrawingSetup.HideMesh && plate.Value is IMember2D member2d)
                            {
                                foreach (IElement2D element2D in member2d.Elements2D)
                                {
                                    connectionGroup.Items.Add(element2D);
                                }
                            }
                        }
                    }
                }

                foreach (KeyValuePair<int, IConnectionPart> part in connection.Parts)
                {
                    if (part.Value.IsVisible)
                    {
                        IModelItem partItem = part.Value as IModelItem;
                        connectionGroup.Items.Add(partItem);

                        // The part is cast to IMember2D here, so a plate that is not also a 2D
                        // member would fail this loop.
                        if (partItem is IPlate && !setup.DrawingSetup.HideMesh)
                        {
                            foreach (IElement2D element2D in (partItem as IMember2D).Elements2D)
                            {
                                connectionGroup.Items.Add(element2D);
                            }
                        }
                    }
                }

                //add model item to the data model
                target.Add(connectionGroup);
                //add this model item to the list of cached model items
                cache.Add(connectionGroup);
            }

            // get the members in the substructure and show them
            foreach (IMemberInSubstructureModel memberInSubstructureModel in model.Geometry.MembersInSubstructure)
            {
                foreach (KeyValuePair<int, IConnectedBeam> beam in memberInSubstructureModel.Beams)
                {
                    // Visible member beams are drawn unless their type carries the hidden flag
                    // bit.
                    if (beam.Value.IsVisible && !beam.Value.BeamType.HasFlag(HiddenBeamType))
                    {
                        // get the connection objects (plates) and show them
                        foreach (KeyValuePair<int, IPlate> plate in beam.Value.Plates)
                        {
                            target.Add(plate.Value as IModelItem);

                            //add this model item to the list of cached model items 
                            cache.Add(plate.Value as IModelItem);

                            if (!setup.DrawingSetup.HideMesh && plate.Value is IMember2D member2d)
                            {
                                foreach (IElement2D element2D in member2d.Elements2D)
                                {
                                    // Mesh elements are cached one by one so the next run can
                                    // remove them.
                                    target.Add(element2D);
                                    cache.Add(element2D);
                                }
                            }
                        }
                    }
                }

                // get the connection objects and show them
                foreach (KeyValuePair<int, IConnectionPart> part in memberInSubstructureModel.Parts)
                {
                    if (part.Value.IsVisible)
                    {
                        IModelItem partItem = part.Value as IModelItem;
                        target.Add(partItem);
                        cache.Add(partItem);

                        if (partItem is IPlate && !setup.DrawingSetup.HideMesh)
                        {
                            foreach (IElement2D element2D in (partItem as IMember2D).Elements2D)
                            {
                                target.Add(element2D);
                                cache.Add(element2D);
                            }
                        }
                    }
                }
            }
        }
    }
}
