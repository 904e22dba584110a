// Stands in for the Fluent ribbon toolkit: a ribbon with a selected tab, tabs holding group boxes,
// and the order in which groups shrink.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Fluent
{
    public class Ribbon : Control
    {
        public RibbonTabItem SelectedTabItem { get; set; }
    }

    public class RibbonTabItem : HeaderedContentControl
    {
        public ObservableCollection<RibbonGroupBox> Groups { get; } = new ObservableCollection<RibbonGroupBox>();

        /// <summary>Comma-separated group names, in the order the groups are reduced when space runs out.</summary>
        public string ReduceOrder { get; set; }
    }

    public class RibbonGroupBox : HeaderedItemsControl
    {
    }
}
