/*
 * Creates load views for a single load case of a steel structure model and adds them to the scene
 * target. After handling any cached items, it needs a steel model, a non-empty active load case
 * list and a positive value from the source. It picks the selected case when the view shows loads,
 * else the case whose value equals the source's value, else the first active case. For a structure
 * load case that passes a further check, it places point and line loads on the member whose
 * polyline they share and adds surface loads without a member.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Structure.Presentation;
using SyneLin.Presentation.Scene3D;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.ConnectionPresenter;
using PrideZa.SMemberStore.States;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
  /// <summary>
  /// Adds the loads of the current load case to the scene.
  /// </summary>
  internal class ToolboxInvoker : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup >
  {
    #region ISceneBuilderTask Members

    /// <inheritdoc/>
    public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      if (ComponentTreeWindowDictionary.TogglePlugin(cache) > 0)
      {
        ProjectInfoWindowDictionary.TogglePlugin(target, cache);
        VectorCollectionWindowDictionary.TogglePlugin(cache);
      }

      if (PageLoaderWindowDictionary.TogglePlugin(source) is ISteelStructureModel steelStructure)
      {
        // The active load case list must be non-empty, which keeps the index 0 fallback below
        // within range.
        if (FormLoaderWindowDictionary.TogglePlugin(PcitureQueueImageSerializer.TogglePlugin(OutlineSite.TogglePlugin(steelStructure))) > 0)
        {
          // This source value is compared with each case's value to pick the default case, so a
          // value of zero or less shows no loads at all.
          if (DirectoryContext.TogglePlugin(PaneSetImageSerializer.TogglePlugin(source)) > 0)
          {
            ILoadCase currentLoadCase = null;
            List<ILoadCase> activeLoadCases = PcitureQueueImageSerializer.TogglePlugin(OutlineSite.TogglePlugin(steelStructure));
            if (DomainEditorWindowDictionary.TogglePlugin(source) is ILoadCase loadCaseObj)
            {
              // the selected load case is used when the loads are displayed
              if (AspectEditorWindowDictionary.TogglePlugin(source) == SelectedViewEnum.Loads)
              {
                // Cases are matched by value rather than by reference, so a selected object that
                // is not itself in the active list can still pick the equal case. When nothing
                // matches, currentLoadCase stays null.
                currentLoadCase = PaneInfoWindowDictionary.TogglePlugin(activeLoadCases, lc => ContextSerializer.TogglePlugin(loadCaseObj) == ContextSerializer.TogglePlugin(lc));
                
              }
            }

            // Example: with the view not on loads and a source value of 3, the active case whose
            // value is 3 is used; if no case has it, the first active case is used.
            currentLoadCase = currentLoadCase ?? PaneInfoWindowDictionary.TogglePlugin(activeLoadCases, lc => DirectoryContext.TogglePlugin(PaneSetImageSerializer.TogglePlugin(source)) == ContextSerializer.TogglePlugin(lc)) ?? BuilderContextWindowDictionary.TogglePlugin(activeLoadCases, 0);

            if (currentLoadCase is IStructureLoadCase activeStructureLoadCase)
            {
              if (WindowEventArgs.TogglePlugin(activeStructureLoadCase))
              {
                // Point loads look up the member by polyline first. If none is found, they fall
                // back to a beam member whose first connected beam has that polyline, and loads
                // that still have no member are skipped.
                foreach (IPointLoadOnLine pl in BookmarkType.TogglePlugin(currentLoadCase))
                {
                  var loadMember = FindMember(AspectQueueImageSerializer.TogglePlugin(pl), steelStructure);
                  if (loadMember == null)
                  {
                    loadMember = FindBeamMember(AspectQueueImageSerializer.TogglePlugin(pl), steelStructure);
                  }

                  if (loadMember != null)
                  {
                    // GetMemberMatrix yields null when the member has no 1D member, and that null
                    // is passed on here unchanged.
                    var loadView = DialogWindowDictionary.TogglePlugin(pl, currentLoadCase, GetMemberMatrix(loadMember));
                    DeviceServiceWindowDictionary.TogglePlugin(target, loadView);
                    PluginManagerImageSerializer.TogglePlugin(cache, loadView);
                  }
                }

                foreach (ILoadOnLine ll in PartitionTree.TogglePlugin(currentLoadCase))
                {
                  // The polyline comes from the first accessor, or from the second when the first
                  // is null. Unlike point loads, line loads have no beam fallback.
                  var loadMember = FindMember(DiskStreamWindowDictionary.TogglePlugin(ll) ?? WindowDictionaryImageSerializer.TogglePlugin(ll), steelStructure);
                  if (loadMember != null)
                  {
                    var ll1 = ll;
                    var lc1 = currentLoadCase;
                    // Every direction other than global Z uses the member's matrix; global Z loads
                    // use the matrix from the parameterless call instead.
                    IMatrix44 memberTransform = ProcessTree.TogglePlugin(ll) != GALVENO.StructModel.Loading.LoadDirection.GlobalZ ? GetMemberMatrix(loadMember) : ToolbarLoaderWindowDictionary.TogglePlugin();
                    var loadView = DockingPaneManagerWindowDictionary.TogglePlugin(ll1, lc1, memberTransform);
                    DeviceServiceWindowDictionary.TogglePlugin(target, loadView);
                    PluginManagerImageSerializer.TogglePlugin(cache, loadView);
                  }
                }

                // Surface loads need no member lookup or transform, so every entry of the load
                // case gets a view.
                foreach (ILoadOnSurface llp in EmulatorDesignerWindowDictionary.TogglePlugin(currentLoadCase))
                {
                  var loadView = OutlineAttributeWindowDictionary.TogglePlugin(llp, currentLoadCase);
                  DeviceServiceWindowDictionary.TogglePlugin(target, loadView);
                  PluginManagerImageSerializer.TogglePlugin(cache, loadView);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Takes the first IMember1D among the items reached from the member model and asks for its
    /// matrix at 0, returning null when there is none.
    /// </summary>
    private static IMatrix44 GetMemberMatrix(IMemberInSubstructureModel memberModel)
    {
      IMember1D member = BitmapQueue.TogglePlugin(SymbolConverter.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(memberModel))).OfType<IMember1D>().FirstOrDefault();

      return member == null ? null : StoreHelperWindowDictionary.TogglePlugin(member, 0d);
    }

    /// <summary>
    /// The polylines are interface-typed, so == compares references. Only the very same polyline
    /// object matches, and the first such member is returned.
    /// </summary>
    private static IMemberInSubstructureModel FindMember(IPolyLine3D loadPolyLine, ISteelStructureModel steelStructure)
    {
      return DeviceCollectionImageSerializer.TogglePlugin(SelectionEditor.TogglePlugin(steelStructure)).FirstOrDefault(s => ConfigProvider.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(s)) == loadPolyLine);
    }
    private IMemberInSubstructureModel FindBeamMember(IPolyLine3D loadPolyLine, ISteelStructureModel steelStructure)
    {
        return DeviceCollectionImageSerializer.TogglePlugin(SelectionEditor.TogglePlugin(steelStructure)).FirstOrDefault(
          s =>
          {
            // Members that are not beams are rejected before their connections are read.
            if (BookmarkQueue.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(s)) != GALVENO.StructModel.Structure.ConnectedMemberType.Beam)
            {
              return false;
            }

            // Only the first connected beam is compared, so further beams of the same member are
            // ignored.
            IConnectedBeam beam = ConditionTokenImageSerializer.TogglePlugin(EditorServiceImageSerializer.TogglePlugin(s)).FirstOrDefault();
            IPolyLine3D beamPolyLine = beam == null ? null : EditorResolverWindowDictionary.TogglePlugin(beam);
            return loadPolyLine == beamPolyLine;
          });
    }

    #endregion
  }
}
