/*
 * Fills the Data ribbon tab with project and editing commands, calling the base class's
 * AddChildrenCommand once per button in the order the buttons are added. Each call passes a button
 * id, a command name, a label and a tooltip from the resource strings, then a small and a large
 * image path. null stands in for the large image where a button has none. The export button is
 * added only for sub-applications other than beam and column.
 */
using Telerik.Windows.Controls.RibbonView;
using System.Windows.Controls;
using System.Windows;

namespace SyneLin.WsBase.ToolBar
{
    /// <summary>
    /// RibbonData - Data tab
    /// </summary>
    public class RibbonTabGrModelerData : RibbonTabGrBase
    {
        public RibbonTabGrModelerData()
        {
            // Data
            this.SetTitle(WsBase.Properties.Resources.Data_tab);
            var toolTipProjectOpen = WsBase.Properties.Resources.Open_tooltip;
            var toolTipProjectNew = WsBase.Properties.Resources.New_tooltip;

            // Undo, Redo, Open, Save and export pass null for the large image, while New, Close
            // and Calculate get both sizes; Close uses the same file for both.
            AddChildrenCommand("undoBtn", "Undo", WsBase.Properties.Resources.Undo, WsBase.Properties.Resources.UndoTT, ImagePath("Undo.png"), null);

            AddChildrenCommand("redoBtn", "Redo", WsBase.Properties.Resources.Redo, WsBase.Properties.Resources.RedoTT, ImagePath("Redo.png"), null);

            AddChildrenCommand("newProjectBtn", "New", WsBase.Properties.Resources.New, toolTipProjectNew, ImagePath("DocumentNew16x16.png"), ImagePath("DocumentNew32x32.png") );

            AddChildrenCommand("closeProjectBtn", "Close", WsBase.Properties.Resources.Close, WsBase.Properties.Resources.Close_tooltip, ImagePath("Close 32x32.png"), ImagePath("Close 32x32.png"));

            string toolTipCalculate = WsBase.Properties.Resources.Calc_tooltip;

            AddChildrenCommand("calculateBtn", "Calculate", WsBase.Properties.Resources.Calc, toolTipCalculate, ImagePath("gear16x16.png"), ImagePath("gear32x32.png"));

            AddChildrenCommand("openProjectBtn", "Open", WsBase.Properties.Resources.Open, toolTipProjectOpen, ImagePath("open_16.png"), null);

            AddChildrenCommand("saveProjectBtn", "Save", WsBase.Properties.Resources.Save, WsBase.Properties.Resources.Save_tooltip, ImagePath("save16.png"), null);

            // SubApp is read only once, while the tab is constructed, so a later change to SubApp
            // neither adds nor removes the button on an existing tab.
            if (SharedAppData.SubApp != "beam" && SharedAppData.SubApp != "column")
            { 
            AddChildrenCommand("exportIdeaBtn", "IdeaExport", WsBase.Properties.Resources.ExportToIdea, WsBase.Properties.Resources.ExportToIdea_tooltip, ImagePath("IDEA_16x16.png"), null);
            }

        }

    }
}
