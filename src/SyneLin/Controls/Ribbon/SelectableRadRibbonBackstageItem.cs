using Telerik.Windows.Controls;

namespace SyneLin.Controls.Ribbon
{
    /// <summary>Backstage item that can be selected and shows its content.</summary>
    public class SelectableRadRibbonBackstageItem : RadRibbonBackstageItem
    {
    }
}
