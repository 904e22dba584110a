// Stands in for the Telerik grid view: the grid with its column collection and the bound data
// columns; a column raises SortingStateChanged when its sorting state changes.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }

    public class RadGridView : ItemsControl
    {
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public bool ShowGroupPanel { get; set; } = true;

        public bool ShowSearchPanel { get; set; }

        public bool AutoExpandGroups { get; set; }

        public bool IsReadOnly { get; set; }

        public DataTemplate HierarchyChildTemplate { get; set; }
    }

    public abstract class GridViewColumn : FrameworkContentElement
    {
        private static DependencyProperty Register<T>(string name, T defaultValue, PropertyChangedCallback changed = null)
            => DependencyProperty.Register(name, typeof(T), typeof(GridViewColumn), new PropertyMetadata(defaultValue, changed));

        public static readonly DependencyProperty HeaderProperty = Register<object>(nameof(Header), null);
        public static readonly DependencyProperty IsVisibleProperty = Register(nameof(IsVisible), true);
        public static readonly DependencyProperty WidthProperty = Register(nameof(Width), GridLength.Auto);
        public static readonly DependencyProperty UniqueNameProperty = Register<string>(nameof(UniqueName), null);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), false);
        public static readonly DependencyProperty IsResizableProperty = Register(nameof(IsResizable), true);
        public static readonly DependencyProperty IsGroupableProperty = Register(nameof(IsGroupable), true);
        public static readonly DependencyProperty CanUserSortProperty = Register(nameof(CanUserSort), true);
        public static readonly DependencyProperty CellTemplateProperty = Register<DataTemplate>(nameof(CellTemplate), null);
        public static readonly DependencyProperty CellEditTemplateProperty = Register<DataTemplate>(nameof(CellEditTemplate), null);
        public static readonly DependencyProperty CellStyleSelectorProperty = Register<StyleSelector>(nameof(CellStyleSelector), null);
        public static readonly DependencyProperty SortingStateProperty = Register(nameof(SortingState), SortingState.None,
            (d, e) => ((GridViewColumn)d).SortingStateChanged?.Invoke(d, new RadRoutedPropertyChangedEventArgs<SortingState>((SortingState)e.OldValue, (SortingState)e.NewValue)));

        public event EventHandler<RadRoutedPropertyChangedEventArgs<SortingState>> SortingStateChanged;

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }

        public string UniqueName { get => (string)GetValue(UniqueNameProperty); set => SetValue(UniqueNameProperty, value); }

        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        public bool IsResizable { get => (bool)GetValue(IsResizableProperty); set => SetValue(IsResizableProperty, value); }

        public bool IsGroupable { get => (bool)GetValue(IsGroupableProperty); set => SetValue(IsGroupableProperty, value); }

        public bool CanUserSort { get => (bool)GetValue(CanUserSortProperty); set => SetValue(CanUserSortProperty, value); }

        public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }

        public DataTemplate CellEditTemplate { get => (DataTemplate)GetValue(CellEditTemplateProperty); set => SetValue(CellEditTemplateProperty, value); }

        public StyleSelector CellStyleSelector { get => (StyleSelector)GetValue(CellStyleSelectorProperty); set => SetValue(CellStyleSelectorProperty, value); }

        public SortingState SortingState { get => (SortingState)GetValue(SortingStateProperty); set => SetValue(SortingStateProperty, value); }
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        /// <summary>The binding from a row item to the cell value.</summary>
        public Binding DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    public class GridViewDataControlColumn : GridViewDataColumn
    {
    }
}
