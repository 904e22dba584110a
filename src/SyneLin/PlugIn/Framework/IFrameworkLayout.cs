/*
 * Contract for the shell layout: per-task TypeLayout switching, hiding panes and undo buttons, the
 * ribbon family in use, and docking refresh and save.
 */
using System.Windows;
using SyneLin.PlugIn.Framework;

namespace SyneLin.PlugIn.Framework;

public interface IFrameworkLayout
{
    void SwitchLayout(TypeLayout layout, string taskIdent, bool customLayout);
    bool NavigatorHidden { get; set; }
    bool DataHidden { get; set; }
    bool DetailHidden { get; set; }

    bool UndoButtonsHidden { get; set; }
        
    FrameworkElement AreaWithoutRibbbonAndStatus { get; }

    TypeRibbon RibbonDestination { get; }
    void DockingRefresh(); 
    void SaveLayoutDocking();
    void SetFocus();
}
