// Stands in for the Telerik UI for WPF event arguments: selection changes and routed property changes.
using System.Collections;
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedPropertyChangedEventArgs<T> : RoutedPropertyChangedEventArgs<T>
    {
        public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue) : base(oldValue, newValue) { }
    }
}

namespace Telerik.Windows.Controls
{
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public class RadSelectionChangedEventArgs : RoutedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, IList removedItems, IList addedItems) : base(routedEvent)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; }

        public IList RemovedItems { get; }
    }
}
