/*
 * Contract for tracking item selections per plug-in: a set of selected model items and a single
 * actual item. Changes are announced through ActualItemChanged and SelectedItemsChanged, whose
 * delegates carry the plug-in plus the old and new values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyneLin.Common.PlugIn;

public delegate void ActualItemDelegate(IPlugIn actualPlugin, ModelItemIdentifier _old, ModelItemIdentifier _new);

public interface IItemSelectionsManager
{
    void ResetSelectedItems(System.Action<IEnumerable<ModelItemIdentifier>> callback, IPlugIn plugin = null);

    /// <summary>
    /// Write-only; callers can set the current plug-in but cannot read it back through this
    /// interface.
    /// </summary>
    IPlugIn ActualPlugIn { set; }

    IEnumerable<ModelItemIdentifier> CollectionItems { get; set; }

    /// <summary>
    /// Returns the selection as a task, while GetActualItem and ResetSelectedItems deliver their
    /// results through callbacks.
    /// </summary>
    Task<IEnumerable<ModelItemIdentifier>> GetSelectionForPlugin(IPlugIn plugin);

    void GetActualItem(System.Action<ModelItemIdentifier> callback, IPlugIn plugin = null);

    void SetActualItem(ModelItemIdentifier actualItem, IPlugIn plugin = null);

    void Clear();

    void RemovePlugIn(IPlugIn plugin);

    event ActualItemDelegate ActualItemChanged;
    event SelectedItemsDelegate SelectedItemsChanged;

}
