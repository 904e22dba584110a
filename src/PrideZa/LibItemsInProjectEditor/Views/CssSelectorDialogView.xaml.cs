/*
 * Displays the shape selector dialog and closes it with the view model's result when the view
 * model raises CloseDialog.
 */
using System.Windows;
using SyneLin.Controls;
using PrideZa.LibItemsInProjectEditor.ViewModels;

namespace PrideZa.LibItemsInProjectEditor.Views;

public partial class CssSelectorDialogView : ModalDialogWindow
{
	public CssSelectorDialogView()
	{
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue is not CssSelectorDialogViewModel cssSelectorDialogViewModel)
		{
			return;
		}

		cssSelectorDialogViewModel.CloseDialog += delegate (bool result)
		{
			// Assigning DialogResult ends the modal loop.
			base.DialogResult = result;
		};
	}
}
