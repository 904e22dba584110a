// Stands in for the Telerik tab, ribbon, menu and other controls: WPF controls of the same kind;
// the tab control keeps one selected tab and raises SelectionChanged with the added and removed tabs.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabControl : ItemsControl
    {
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTabControl));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(RadTabControl), new PropertyMetadata(null, OnSelectedItemChanged));

        public event RadSelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTabItem;

        protected override DependencyObject GetContainerForItemOverride() => new RadTabItem();

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = (RadTabControl)d;
            if (tabControl.ContainerOf(e.OldValue) is RadTabItem oldTab)
                oldTab.IsSelected = false;
            if (tabControl.ContainerOf(e.NewValue) is RadTabItem newTab)
                newTab.IsSelected = true;
            object[] removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
            object[] added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
            tabControl.RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }

        private RadTabItem ContainerOf(object item)
            => item == null ? null : item as RadTabItem ?? ItemContainerGenerator.ContainerFromItem(item) as RadTabItem;

        internal void OnTabSelected(RadTabItem tab)
        {
            object item = ItemContainerGenerator.ItemFromContainer(tab);
            SelectedItem = item == DependencyProperty.UnsetValue ? tab : item;
        }
    }

    public class RadTabItem : HeaderedContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(RadTabItem), new PropertyMetadata(false, OnIsSelectedChanged));

        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tab = (RadTabItem)d;
            if ((bool)e.NewValue && ItemsControl.ItemsControlFromItemContainer(tab) is RadTabControl owner)
                owner.OnTabSelected(tab);
        }
    }

    public class RadRadioButton : RadioButton
    {
    }

    public class RadComboBox : ComboBox
    {
    }

    public class RadTreeView : TreeView
    {
    }

    public class RadExpander : Expander
    {
    }

    public class RadMenuItem : MenuItem
    {
    }

    public class RadDocking : ContentControl
    {
    }

    public class RadCollapsiblePanel : ContentControl
    {
    }

    public class RadRibbonGroup : HeaderedItemsControl
    {
    }

    public class RadRibbonButton : Button
    {
    }

    public class RadRibbonToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }

    public class RadRibbonBackstage : ItemsControl
    {
    }

    public class RadRibbonBackstageItem : HeaderedContentControl
    {
        public bool IsSelectable { get; set; } = true;
    }
}
