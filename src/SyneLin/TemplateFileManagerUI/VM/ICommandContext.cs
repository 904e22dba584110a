using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SyneLin.TemplateFileManagerUI.VM
{
    /// <summary>
    /// Shared state and operations that commands act on, letting them read and change the tree and
    /// selection.
    /// </summary>
    public interface ICommandContext
    {
        /// <summary>
        /// Tree of items
        /// </summary>
        List<TreeItem> Tree { get; }
        
        /// <summary>
        /// Current selected node of the tree
        /// </summary>
        TreeItem SelectedTreeItem { get; set; }
        
        /// <summary>
        /// Currently selected templates
        /// </summary>
        ObservableCollection<object> SelectedItemsLst { get; set; }

        /// <summary>
        /// After Catalogue is changed, regenerate the view
        /// </summary>
        void RegenerateView();

        /// <summary>
        /// Finds tree item.
        /// </summary>
        /// <param name="tree">Item to search in children</param>
        /// <param name="ID">Item GUID</param>
        /// <returns>Object found.</returns>
        TreeItem FindTreeItem(TreeItem tree, Guid ID);
    }

    /// <summary>
    /// Kinds of tree items; grouping nodes are Group, and the rest mark template file kinds and the
    /// gallery.
    /// </summary>
    public enum TreeItemType { Group, ConnectionFile, IdeaFile, Tendon, Reinforcement, DRDDesignFile, DRDReinforcementFile, Gallery }
}
