/*
 * Displays the cross-section editing dialog, redrawing its 2D scene from the view model's picture
 * and closing when the view model asks.
 */
using System.ComponentModel;
using System.Windows;
using SyneLin.Controls;
using PrideZa.LibItemsInProjectEditor.ViewModels;

namespace PrideZa.LibItemsInProjectEditor.Views;

public partial class CssEditDialogView : ModalDialogWindow
{
	public CssEditDialogView()
	{
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue is not CssEditDialogViewModel cssEditDialogViewModel)
		{
			return;
		}

		// The handler is subscribed so that later Picture changes are redrawn, and the scene is
		// drawn once right away from the current picture.
		cssEditDialogViewModel.PropertyChanged += ViewModel_PropertyChanged;
		RefreshPicture(cssEditDialogViewModel);

		cssEditDialogViewModel.CloseDialog += delegate (bool result)
		{
			// Setting DialogResult on the modal window closes it and hands the result back to the
			// caller of ShowDialog.
			base.DialogResult = result;
		};
	}

	private void RefreshPicture(CssEditDialogViewModel viewModel)
	{
		var scene = viewModel.Picture;
		myScene2DCtrl.UpdateScene(scene, true);
		myScene2DCtrl.PresenterScene.ZoomAll();
	}

	private void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (sender is not CssEditDialogViewModel viewModel)
		{
			return;
		}

		if (e.PropertyName is nameof(CssEditDialogViewModel.Picture))
		{
			RefreshPicture(viewModel);
		}
	}

	private void myScene2DCtrl_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		// Refits the scene to the control's new size.
		myScene2DCtrl.PresenterScene.ZoomAll();
	}
}
