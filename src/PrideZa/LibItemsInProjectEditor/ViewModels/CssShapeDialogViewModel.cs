/*
 * Backs a picker dialog with two lists. The left list shows shapes, each holding named values,
 * narrowed by a category setting and a case-insensitive text filter. The right list shows the
 * values of the selected shape, filtered by the same text. Choosing a shape refills
 * SelectedShapeValues and preselects its first value. The OK command hands that value's reference
 * to the result callback and then raises CloseRequested, while Cancel hands it null. Favorite
 * flags are changed on the wrapped shape values during the session and are written back to the
 * shared XML settings only when the Closing command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CI;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyneLin.Controls.Other;
using SyneLin.WsBase.Properties;
using PrideZa.CssShapes.Models;
using PrideZa.CssShapes.Parsers;
using PrideZa.Diagnostics;
using PrideZa.LibItemsInProjectEditor.Models;

namespace PrideZa.LibItemsInProjectEditor.ViewModels;

public partial class CssShapeDialogViewModel : ModelDialogWindowViewModel
{
    /// <summary>
    /// Wraps one library shape for binding: it forwards the name and values, and IsFavorite writes
    /// straight through to the wrapped value while raising change notification.
    /// </summary>
    public class CssShapeDialogValueVM : ObservableObject
    {
        public CssShapeDialogValueVM(CssShapeDialogValue value)
        {
            Value = value;
        }

        public CssShapeDialogValue Value { get; }

        public string Name => Value.Name;

        public IReadOnlyList<CssShapeDialogValue2> Values => Value.Values;

        public bool IsFavorite
        {
            get => Value.IsFavorite;
            set
            {
                if (Value.IsFavorite == value) return;
                Value.IsFavorite = value;
                IsFavoriteChanged = true; // we want to save changes on close no mater if the changes have been undone
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stays true once set, even if the flag is toggled back. Closing then compares the final
        /// flag with the stored XML, so a shape switched on and off again ends with no node added
        /// or removed.
        /// </summary>
        public bool IsFavoriteChanged { get; private set; }
    }

    private static readonly IIdeaLogger _ideaLogger = IdeaDiagnostics.GetLogger("csseditor.shapedialogvm");

    private CssShapeDialogValueVM _selectedShape;

    private CssShapeDialogFilter _filterSetting;

    private string _filterText = "";

    private CssShapeDialogValue2 _selectedShapeSelectedValue;

    /// <summary>
    /// Receives the chosen reference on OK or null on Cancel; it is awaited before CloseRequested
    /// fires.
    /// </summary>
    private readonly Func<CssRefNamed, System.Threading.Tasks.Task> _onResult;

    public CssShapeDialogValueVM SelectedShape
    {
        get => _selectedShape;
        set
        {
            if (SetProperty(ref _selectedShape, value))
            {
                OnSelectedShapeChanged(value);
            }
        }
    }

    public CssShapeDialogFilter FilterSetting
    {
        get => _filterSetting;
        set
        {
            if (SetProperty(ref _filterSetting, value))
            {
                OnFilterSettingChanged();
            }
        }
    }

    public string FilterText
    {
        get => _filterText;
        set
        {
            if (SetProperty(ref _filterText, value))
            {
                RaisePropertyChanged(nameof(IsFilterTextEmpty));
                OnFilterTextChanged();
            }
        }
    }

    public CssShapeDialogValue2 SelectedShapeSelectedValue
    {
        get => _selectedShapeSelectedValue;
        set
        {
            if (SetProperty(ref _selectedShapeSelectedValue, value))
            {
                // The enabled state of the generated OkCommand depends on this value through
                // CanOk, so it is re-queried on every change.
                OkCommand.NotifyCanExecuteChanged();
            }
        }
    }

    public List<CssShapeDialogValueVM> Shapes { get; }

    public ICollectionView LeftView { get; }

    public System.Collections.ObjectModel.ObservableCollection<CssShapeDialogValue2> SelectedShapeValues { get; }

    public ICollectionView RightView { get; }

    public bool IsFilterTextEmpty => string.IsNullOrEmpty(FilterText);

    public event Action? CloseRequested;

    /// <summary>
    /// Adapts a synchronous callback to the task-returning form by running it and returning an
    /// already completed task.
    /// </summary>
    public CssShapeDialogViewModel(CssDialogShapesLibrary cssDialogShapesLibrary, CssRefNamed? selectedShapeRef, Action<CssRefNamed?> onResult)
        : this(cssDialogShapesLibrary, selectedShapeRef, x => { onResult(x); return System.Threading.Tasks.Task.CompletedTask; })
    { }

    public CssShapeDialogViewModel(CssDialogShapesLibrary cssDialogShapesLibrary, CssRefNamed? selectedShapeRef, Func<CssRefNamed?, System.Threading.Tasks.Task> onResult)
    {
        SelectedShapeValues = [];
        Shapes = [.. cssDialogShapesLibrary.ShapeDialogValues.Select(e => new CssShapeDialogValueVM(e))];
        _onResult = onResult;

        // Both views must exist before any selection is made, since changing SelectedShape
        // refreshes RightView.
        LeftView = CollectionViewSource.GetDefaultView(Shapes);
        LeftView.Filter += LeftViewFilter;

        RightView = CollectionViewSource.GetDefaultView(SelectedShapeValues);
        RightView.Filter += RightViewFilter;

        if (selectedShapeRef is null)
        {
            SelectFirst();
        }
        else
        {
            Select(selectedShapeRef);
        }
    }

    /// <summary>
    /// Finds the first shape, in library order, that has a value whose Ref equals the requested
    /// one; if none matches, it falls back to SelectFirst.
    /// </summary>
    private void Select(CssRefNamed select)
    {
        foreach (var item in Shapes)
        {
            var dialogValue2 = item.Values.FirstOrDefault(x => x.Value.Ref == select.Ref);
            if (dialogValue2 != null)
            {
                // SelectedShape is set first because its change handler preselects the shape's
                // first value; assigning the matched value afterwards overrides that default.
                SelectedShape = item;
                SelectedShapeSelectedValue = dialogValue2;
                return;
            }
        }

        // nothing found, select one
        SelectFirst();
    }

    private void OnSelectedShapeChanged(CssShapeDialogValueVM value)
    {
        // When the new shape is null the right list is left empty and the previously selected
        // value is kept.
        SelectedShapeValues.Clear();
        if (value != null)
        {
            SelectedShapeValues.AddRange(value.Values);
            // Takes the first value without applying the text filter, so it may be one that the
            // right view hides.
            SelectedShapeSelectedValue = SelectedShapeValues.FirstOrDefault();
        }

        RightView.Refresh();
    }

    private void OnFilterSettingChanged()
    {
        LeftView.Refresh();
    }

    private void OnFilterTextChanged()
    {
        LeftView.Refresh();
        RightView.Refresh();

        // SelectFirst only fills selections that are still null, so a shape or value chosen before
        // the filter changed stays selected even if it no longer passes.
        SelectFirst();
    }

    private void SelectFirst()
    {
        if (SelectedShape is null)
        {
            // Uses the same predicate as LeftView to pick the first visible shape; with no match
            // the shape stays null.
            SelectedShape = Shapes.FirstOrDefault(LeftViewFilter);
        }

        if (SelectedShapeSelectedValue is null)
        {
            SelectedShapeSelectedValue = SelectedShapeValues.FirstOrDefault(RightViewFilter);
        }
    }

    [RelayCommand]
    private void SetFilter(CssShapeDialogFilter? f)
    {
        // A null argument leaves the current setting untouched but still runs SelectFirst.
        if (f != null)
        {
            FilterSetting = f.Value;
        }

        SelectFirst();
    }

    /// <summary>
    /// A shape is shown when it fits the category and at least one of its values' names passes the
    /// text filter; the shape's own Name is not tested.
    /// </summary>
    private bool LeftViewFilter(object obj)
    {
        if (obj is not CssShapeDialogValueVM cssShape)
        {
            return false;
        }

        switch (FilterSetting)
        {
            case CssShapeDialogFilter.All:
                return cssShape.Values.Any(e => PassesTextFilter(e.Value.Name));
            case CssShapeDialogFilter.Custom:
                return cssShape.Value.Source == CssShapeDialogValue.Sources.Custom && cssShape.Values.Any(e => PassesTextFilter(e.Value.Name));
            case CssShapeDialogFilter.Favorites:
                return cssShape.IsFavorite && cssShape.Values.Any(e => PassesTextFilter(e.Value.Name));
            default:
                return false;
        }
    }

    private bool RightViewFilter(object obj)
    {
        if (obj is not CssShapeDialogValue2 cssShape)
        {
            return false;
        }

        return PassesTextFilter(cssShape.Value.Name);
    }

    private bool PassesTextFilter(string shapeValue)
    {
        if (IsFilterTextEmpty)
        {
            return true;
        }

        // Compares upper-cased invariant forms, so the filter "rec" matches "Rectangle" because
        // "RECTANGLE" contains "REC".
        return shapeValue.ToUpperInvariant().Contains(FilterText.ToUpperInvariant());
    }

    [RelayCommand]
    private void Closing()
    {
        // save new favorite values to the settings
        if (Shapes.Exists(e => e.IsFavoriteChanged))
        {
            try
            {
                // Favorites are kept in one XML string setting holding css elements whose name
                // attribute is the shape name.
                string xmlString = SharedAppSettings.Default.FavoritesCrossSections;
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(xmlString);
                foreach (var changedFavorite in Shapes.Where(e => e.IsFavoriteChanged).ToList())
                {
                    // Searches css elements anywhere in the document and takes the first whose
                    // name attribute matches; new elements are appended under the root element.
                    System.Xml.XmlNode cssNode = xmlDoc.SelectNodes("//css")!.Cast<System.Xml.XmlNode>().FirstOrDefault(n => (n as System.Xml.XmlElement)?.GetAttribute("name") == changedFavorite.Name);
                    if (cssNode is null && changedFavorite.IsFavorite)
                    {
                        // add node
                        var child = xmlDoc.CreateElement("css");
                        child.SetAttribute("name", changedFavorite.Name);
                        xmlDoc.DocumentElement!.AppendChild(child);
                    }
                    else if (cssNode is not null && !changedFavorite.IsFavorite)
                    {
                        // remove node
                        cssNode.ParentNode!.RemoveChild(cssNode);
                    }
                }

                SharedAppSettings.Default.FavoritesCrossSections = xmlDoc.InnerXml;
                SharedAppSettings.Default.Save();
            }
            catch (Exception ex)
            {
                // Any failure while parsing, editing or saving is only logged, so closing is not
                // interrupted; a failure before the settings assignment leaves the stored
                // favorites unchanged.
                _ideaLogger.LogWarning("Saving favorite cross-sections failed", ex);
            }
        }
    }

    [RelayCommand(CanExecute = nameof(CanOk))]
    private async System.Threading.Tasks.Task Ok()
    {
        // Guards direct calls, since CanOk only checks the selected value.
        if (SelectedShape is null || SelectedShapeSelectedValue is null)
        {
            return;
        }

        await _onResult(SelectedShapeSelectedValue.Value);
        CloseRequested?.Invoke();
    }

    private bool CanOk()
    {
        return SelectedShapeSelectedValue is not null;
    }

    [RelayCommand]
    private async System.Threading.Tasks.Task Cancel()
    {
        // Reports null through the same callback before asking the view to close.
        await _onResult(null);
        CloseRequested?.Invoke();
    }

    [RelayCommand]
    private void ClearFilter()
    {
        FilterText = "";
    }
}
