/*
 * Lets the user choose a shape type by id. Select raises ShapeSelected with the id, gated by
 * IsSelectable, and Cancel raises CloseDialog with false.
 */
using CommunityToolkit.Mvvm.Input;
using SyneLin.Controls.Other;
using PrideZa.CssData.Shapes;
using System;

namespace PrideZa.LibItemsInProjectEditor.ViewModels;

public partial class CssSelectorDialogViewModel : ModelDialogWindowViewModel
{
	private readonly CssSelectorDialogFilter _filter;

    public CssSelectorDialogFilter Filter => _filter;

    public event Action<Guid> ShapeSelected;

	public event Action<bool> CloseDialog;

	public CssSelectorDialogViewModel(CssSelectorDialogFilter filter)
	{
		_filter = filter;
	}

	[RelayCommand(CanExecute = nameof(IsSelectable))]
	private void Select(Guid id)
	{
		ShapeSelected?.Invoke(id);
	}

	/// <summary>
	/// The general steel and general concrete ids are selectable only when the filter's GeneralCss
	/// flag is set; any other id always is.
	/// </summary>
	private bool IsSelectable(Guid id)
	{
		return (id != ShapeSteelGcss.Id && id != CssDialogData.GeneralConcreteCss) || _filter.GeneralCss;
	}

	[RelayCommand]
	private void Cancel()
	{
		CloseDialog?.Invoke(false);
	}
}
