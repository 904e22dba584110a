using Telerik.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>The suite's common look of grid views.</summary>
    public static class TelerikHelpers
    {
        /// <summary>Read-only table without the group and search panels.</summary>
        public static void DefaultGridViewSkin(RadGridView grid)
        {
            grid.ShowGroupPanel = false;
            grid.ShowSearchPanel = false;
            grid.IsReadOnly = true;
        }

        /// <summary>Editable table without the group and search panels.</summary>
        public static void DefaultGridEditorSkin(RadGridView grid)
        {
            grid.ShowGroupPanel = false;
            grid.ShowSearchPanel = false;
            grid.IsReadOnly = false;
        }
    }
}
