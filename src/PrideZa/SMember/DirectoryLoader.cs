/*
 * Adds scene items for each edge of a steel structure model taken from the presentation source,
 * and passes every new item to both the target data model and the cache list. ExecuteTask first
 * hands any items already in the cache to two calls, then walks the edges. An edge with its own
 * point nodes contributes those nodes and nothing else. Otherwise the edge's first connected beam,
 * if it is a ConnectedBeam with end flags set, gets up to two items: one at its first section and
 * one at its last. Each such item is offset by 0.02 along the first axis, transformed through the
 * beam's matrix, rotated, tagged with the end flags and, when the beam has a project value, sized
 * at 0.65 of a value derived from it.
 */
using GALVENO.StructModel.Structure;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    /// <summary>
    /// Has no fields, so nothing carries over between calls; all inputs arrive through ExecuteTask.
    /// </summary>
    class DirectoryLoader : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>

    {
        public DirectoryLoader()
        {
        }

        /// <summary>
        /// Every item created here is passed first to target and then to cache, so the two receive
        /// the same new items in the same order.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            // These two calls run only when the cache already holds items, before anything is
            // added below, so they see only what the cache held on entry.
            if (cache.Any())
            {
                ProjectInfoWindowDictionary.TogglePlugin(target, cache);

                VectorCollectionWindowDictionary.TogglePlugin(cache);
            }

            // The offset for each end node is built from (-0.02, 0, 0) at the start and (0.02, 0,
            // 0) at the end, before the beam's matrix is applied.
            double a = 0.02;
            // The as cast yields null when the source's model is not an ISteelStructureModel.
            // SelectionEditor is then called with that null, and the edge loop runs only if it
            // returns non-null.
            var steelStructuralModel = PageLoaderWindowDictionary.TogglePlugin(source) as SyneLin.Connections.Structure.ISteelStructureModel;
            if (SelectionEditor.TogglePlugin(steelStructuralModel) != null)
            {
                // Each edge is handled on its own and the loop never stops early, so a skipped
                // edge does not affect later ones.
                foreach (var edge in DeviceCollectionImageSerializer
                                                .TogglePlugin(SelectionEditor.TogglePlugin(steelStructuralModel)))
                {
                    // A null or empty result falls through to the beam handling below. A non-empty
                    // one replaces it entirely.
                    var edgesByNode1Points = EditorStackWindowDictionary.TogglePlugin(edge, PcitureLoaderWindowDictionary.TogglePlugin(SelectionEditor.TogglePlugin(steelStructuralModel)));
                    // if the member has its own point supports, add them to the scene
                    if (edgesByNode1Points != null && ImageHelperWindowDictionary.TogglePlugin(edgesByNode1Points) > 0)
                    {
                        // Point nodes are added as they are, with no offset, rotation or sizing.
                        foreach (var pointSupportNode in edgesByNode1Points)
                        {
                            DeviceServiceWindowDictionary.TogglePlugin(target, pointSupportNode);
                            PluginManagerImageSerializer.TogglePlugin(cache, pointSupportNode);
                        }

                        // go to another member
                        continue;
                    }

                    // Only the first connected beam of the edge is used, so any further beams on
                    // that edge get no items here.
                    IConnectedBeam connectedBeam = ConditionTokenImageSerializer.TogglePlugin(EditorServiceImageSerializer.TogglePlugin(edge))
                                                    .FirstOrDefault();
                    // An edge with no connected beam is skipped; later edges are still processed.
                    if (connectedBeam == null)
                        continue;

                    // A connected beam that is not a ConnectedBeam falls through with nothing
                    // added.
                    if (connectedBeam is ConnectedBeam beam)
                    {
                        // transform matrix
                        var transMatrix = BookmarkScopeWindowDictionary.TogglePlugin(beam) as CI.Geometry3D.Matrix44;
                        // Reassigned in each branch below; it holds only the node currently being
                        // built.
                        CI.Geometry3D.IPoint3D newNode = null;
                        // Sections are read by index: index 0 for the start node and count minus
                        // one for the end node, so a count of 4 gives index 3.
                        var beamSections = PackageContextWindowDictionary.TogglePlugin(XmlFileStreamWindowDictionary.TogglePlugin(beam));

                        // rotations and shifts

                        IBeamProperties bwcsBeamProperties = ProjectStackWindowDictionary.TogglePlugin(beam);
                        // Without beam properties, or with end flags equal to None, the beam adds
                        // nothing.
                        if (bwcsBeamProperties != null)
                        {
                            if (GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties) != BeamSegmentEndFlags.None)
                            {
                                // BottomBeamEnd and TopBeamEnd always get a start node. Any other
                                // axis position, such as CenterBeamEnd, gets one only through the
                                // else branch, when DeviceContext's value exceeds 1e-06.
                                if (MenuItemListWindowDictionary.TogglePlugin(bwcsBeamProperties) == GALVENO.StructModel.Structure.BeamAxisPositionDetail.BottomBeamEnd || MenuItemListWindowDictionary.TogglePlugin(bwcsBeamProperties) == GALVENO.StructModel.Structure.BeamAxisPositionDetail.TopBeamEnd)
                                {
                                    // The start shift points backwards along the first axis. It is
                                    // transformed by the beam's matrix, combined with
                                    // OutlineType's value of that matrix, and then combined with
                                    // section 0.
                                    var shiftStart = EditorList.TogglePlugin(-a, 0, 0);
                                    shiftStart = RegistryType.TogglePlugin(transMatrix, shiftStart);
                                    var ver = OutlineInvoker.TogglePlugin(shiftStart, OutlineTypeWindowDictionary.TogglePlugin(transMatrix));
                                    newNode = ConfigOptions.TogglePlugin(StubLoaderWindowDictionary.TogglePlugin(beamSections, 0), ver);
                                    // ProjectContext is called with the rotation and the node
                                    // before BitmapScope builds the item from the same pair, so
                                    // the item is created only after that step.
                                    var matRot = PcitureEventArgsWindowDictionary.TogglePlugin(ClientTokenWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)), BuilderLoaderWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)));
                                    ProjectContextWindowDictionary.TogglePlugin(matRot, newNode);
                                    var numDiaphragm = BitmapScopeWindowDictionary.TogglePlugin(matRot, newNode);
                                    // Tags the item with the beam's end flags, the same value that
                                    // gated this whole block.
                                    DriveConverterWindowDictionary.TogglePlugin(numDiaphragm, GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties));
                                    var suppVM = numDiaphragm;
                                    // Without a project value, the two setters below are skipped
                                    // and the item is added unsized by this code.
                                    if (ProjectWindowDictionary.TogglePlugin(beam) != null)
                                    {
                                        var r = ContextLoaderWindowDictionary.TogglePlugin(ProjectWindowDictionary.TogglePlugin(beam));
                                        // Both setters get 0.65 times TreeNodeScope's result for
                                        // two values read through r by ref. For example, a result
                                        // of 0.4 gives each setter 0.26.
                                        StoreResolverWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                        VectorServiceWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                    }

                                    // Target first, then cache: the same pairing used for point
                                    // nodes.
                                    DeviceServiceWindowDictionary.TogglePlugin(target, suppVM);
                                    PluginManagerImageSerializer.TogglePlugin(cache, suppVM);
                                    
                                }
                                else if (GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties) != BeamSegmentEndFlags.None && DeviceContextWindowDictionary.TogglePlugin(bwcsBeamProperties) > 1e-06)
                                {
                                    // Same construction as the start branch above; only the gate
                                    // differs. A DeviceContext value of exactly 1e-06, or 0, adds
                                    // no start node.
                                    var shiftStart = EditorList.TogglePlugin(-a, 0, 0);
                                    shiftStart = RegistryType.TogglePlugin(transMatrix, shiftStart);
                                    var ver = OutlineInvoker.TogglePlugin(shiftStart, OutlineTypeWindowDictionary.TogglePlugin(transMatrix));
                                    newNode = ConfigOptions.TogglePlugin(StubLoaderWindowDictionary.TogglePlugin(beamSections, 0), ver);
                                    var matRot = PcitureEventArgsWindowDictionary.TogglePlugin(ClientTokenWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)), BuilderLoaderWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)));
                                    ProjectContextWindowDictionary.TogglePlugin(matRot, newNode);
                                    var numDiaphragm = BitmapScopeWindowDictionary.TogglePlugin(matRot, newNode);
                                    DriveConverterWindowDictionary.TogglePlugin(numDiaphragm, GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties));
                                    var suppVM = numDiaphragm;
                                    if (ProjectWindowDictionary.TogglePlugin(beam) != null)
                                    {
                                        var r = ContextLoaderWindowDictionary.TogglePlugin(ProjectWindowDictionary.TogglePlugin(beam));
                                        StoreResolverWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                        VectorServiceWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                    }

                                    DeviceServiceWindowDictionary.TogglePlugin(target, suppVM);
                                    PluginManagerImageSerializer.TogglePlugin(cache, suppVM);
                                }

                                // The end rule is checked independently of the start rule, so one
                                // beam can add two items. The outer check already ensures the
                                // flags are not None, so one of these two end branches runs for
                                // every beam that reaches here, and both build the end node the
                                // same way.
                                if (MenuItemListWindowDictionary.TogglePlugin(bwcsBeamProperties) == GALVENO.StructModel.Structure.BeamAxisPositionDetail.CenterBeamEnd || MenuItemListWindowDictionary.TogglePlugin(bwcsBeamProperties) == GALVENO.StructModel.Structure.BeamAxisPositionDetail.TopBeamEnd)
                                {
                                    // The end shift points forward, (0.02, 0, 0) before the
                                    // matrix, mirroring the start shift.
                                    var shiftEnd = EditorList.TogglePlugin(a, 0, 0);
                                    shiftEnd = RegistryType.TogglePlugin(transMatrix, shiftEnd);
                                    var ver = OutlineInvoker.TogglePlugin(shiftEnd, OutlineTypeWindowDictionary.TogglePlugin(transMatrix));
                                    // Uses the last section, count minus one. With a count of 1
                                    // this is the same section 0 used by the start node.
                                    newNode = ConfigOptions.TogglePlugin(StubLoaderWindowDictionary.TogglePlugin(beamSections, ActivatorCollectionWindowDictionary.TogglePlugin(beamSections) - 1), ver);
                                    var matRot = PcitureEventArgsWindowDictionary.TogglePlugin(ClientTokenWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)), BuilderLoaderWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)));
                                    ProjectContextWindowDictionary.TogglePlugin(matRot, newNode);
                                    var numDiaphragm = BitmapScopeWindowDictionary.TogglePlugin(matRot, newNode);
                                    DriveConverterWindowDictionary.TogglePlugin(numDiaphragm, GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties));
                                    var suppVM = numDiaphragm;

                                    if (ProjectWindowDictionary.TogglePlugin(beam) != null)
                                    {
                                        var r = ContextLoaderWindowDictionary.TogglePlugin(ProjectWindowDictionary.TogglePlugin(beam));
                                        StoreResolverWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                        VectorServiceWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                    }

                                    DeviceServiceWindowDictionary.TogglePlugin(target, suppVM);
                                    PluginManagerImageSerializer.TogglePlugin(cache, suppVM);
                                    
                                }
                                else if (GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties) != BeamSegmentEndFlags.None)
                                {
                                    // Reached for BottomBeamEnd or any other axis position besides
                                    // CenterBeamEnd and TopBeamEnd, and builds the same end item
                                    // as the branch above.
                                    var shiftEnd = EditorList.TogglePlugin(a, 0, 0);
                                    shiftEnd = RegistryType.TogglePlugin(transMatrix, shiftEnd);
                                    var ver = OutlineInvoker.TogglePlugin(shiftEnd, OutlineTypeWindowDictionary.TogglePlugin(transMatrix));
                                    newNode = ConfigOptions.TogglePlugin(StubLoaderWindowDictionary.TogglePlugin(beamSections, ActivatorCollectionWindowDictionary.TogglePlugin(beamSections) - 1), ver);
                                    var matRot = PcitureEventArgsWindowDictionary.TogglePlugin(ClientTokenWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)), BuilderLoaderWindowDictionary.TogglePlugin(BookmarkScopeWindowDictionary.TogglePlugin(beam)));
                                    ProjectContextWindowDictionary.TogglePlugin(matRot, newNode);
                                    var numDiaphragm = BitmapScopeWindowDictionary.TogglePlugin(matRot, newNode);
                                    DriveConverterWindowDictionary.TogglePlugin(numDiaphragm, GroupDesignerWindowDictionary.TogglePlugin(bwcsBeamProperties));
                                    var suppVM = numDiaphragm;

                                    if (ProjectWindowDictionary.TogglePlugin(beam) != null)
                                    {
                                        var r = ContextLoaderWindowDictionary.TogglePlugin(ProjectWindowDictionary.TogglePlugin(beam));
                                        StoreResolverWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                        VectorServiceWindowDictionary.TogglePlugin(suppVM, 0.65 * TreeNodeScopeImageSerializer.TogglePlugin(ImageStreamWindowDictionary.TogglePlugin(ref r), PluginCollectionWindowDictionary.TogglePlugin(ref r)));
                                    }

                                    // The end item is added to target and cache like every other
                                    // item created here.
                                    DeviceServiceWindowDictionary.TogglePlugin(target, suppVM);
                                    PluginManagerImageSerializer.TogglePlugin(cache, suppVM);
                                }
                            }
                        }
                    }
                }
            }
        }
 
    }
}
