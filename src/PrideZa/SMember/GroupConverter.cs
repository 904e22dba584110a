/*
 * Builds lateral torsional restraint views for the members of a steel structure model and adds
 * them to the scene target. Cached items from an earlier run are handled first. The ends of the
 * first segment of every connected beam are then gathered into one box, and the box's corners give
 * a scale factor. One view is made for each restraint area of each member, using that scale, and
 * each view is passed to the target and to a call with the cache.
 */
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

using System.Collections.Generic;
using System.Linq;


namespace PrideZa.SMember
{
	/// <summary>
   /// Adds the lateral torsional restraint areas of the members, scaled by the extent of the connected beams.
   /// </summary>
   internal class GroupConverter : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup >
   {
    // <inheritdoc/>
    public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      // Earlier output is handled only when the cache is non-empty, so a first run with an empty
      // list skips both calls.
      if (cache.Any())
      {
        ProjectInfoWindowDictionary.TogglePlugin(target, cache);
        VectorCollectionWindowDictionary.TogglePlugin(cache);
      }

      // Nothing is added unless the source yields a steel structure model and this call on it
      // returns non-null; the same call feeds both loops below.
      if (PageLoaderWindowDictionary.TogglePlugin(source) is ISteelStructureModel steelStructure && SelectionEditor.TogglePlugin(steelStructure) != null)
      {
        Matrix44 memberMatrix = ToolbarLoaderWindowDictionary.TogglePlugin();
        var box = FormManagerWindowDictionary.TogglePlugin();

        // bounding box of the first segments of all connected beams
        foreach (IConnInSubstructModel connection in DialogTable.TogglePlugin(SelectionEditor.TogglePlugin(steelStructure)))
        {
          foreach (IConnectedBeam connectedBeam in ConditionTokenImageSerializer.TogglePlugin(EditorServiceImageSerializer.TogglePlugin(connection)))
          {
            ISegment3D segment = DiskLayout.TogglePlugin(EditorResolverWindowDictionary.TogglePlugin(connectedBeam), 0);
            IPoint3D start = NodeContext.TogglePlugin(segment);
            IPoint3D end = ServerList.TogglePlugin(segment);
            // Both ends are mapped through memberMatrix before they extend the box, so the box and
            // the scale derived from it are measured in that matrix's frame.
            start = CommandStack.TogglePlugin(memberMatrix, start);
            end = CommandStack.TogglePlugin(memberMatrix, end);
            EmulatorDictionaryWindowDictionary.TogglePlugin(box, start);
            EmulatorDictionaryWindowDictionary.TogglePlugin(box, end);
          }
        }
        var min = ConnectionTokenWindowDictionary.TogglePlugin(box);
        var max = TextFileLayoutWindowDictionary.TogglePlugin(box);
        var scaleFactor = ServerResolver.TogglePlugin(BitmapDesigner.TogglePlugin(ComponentQueue.TogglePlugin(min, max)));
        // Example: a scale factor of 2 gives 0.6, which is paired with a fixed 1 for every
        // restraint view.
        var loadConnectionScale = 0.3 * scaleFactor;
        
        // Add the restraint areas of all members
        foreach (IMemberInSubstructureModel member in DeviceCollectionImageSerializer.TogglePlugin(SelectionEditor.TogglePlugin(steelStructure)))
        {
          foreach (ILateralTorsionalRestraintArea restraintArea in BookmarkTreeWindowDictionary.TogglePlugin(MemoryListWindowDictionary.TogglePlugin(member)))
          {
            LTRElementVM ltr = FormEditorWindowDictionary.TogglePlugin();
            TextFileInfoWindowDictionary.TogglePlugin(ltr, restraintArea);
            SymbolStreamWindowDictionary.TogglePlugin(ltr, TreeNodeScopeImageSerializer.TogglePlugin(1d, loadConnectionScale));
            var view = ltr;

            DeviceServiceWindowDictionary.TogglePlugin(target, view);
            PluginManagerImageSerializer.TogglePlugin(cache, view);
          }
        }
      }
    }
  }
}
