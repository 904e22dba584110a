/*
 * Code-behind for a wizard view that, when a new-item wizard view model becomes its data context,
 * runs that model's loaded command once the dispatcher is idle.
 */
#nullable disable
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Connections.Wpf.Views.Wizard;

/// <summary>
/// Interaction logic for NewItemWizard.xaml
/// </summary>
public partial class NewItemWizard : UserControl
{
	public NewItemWizard()
	{
		InitializeComponent();
	}

	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		object newItem = e.NewValue;
		// A null or any other data context is ignored.
		if (newItem is INewItemWizardViewModel newItemWizardViewModel)
		{
			// ContextIdle priority defers the command until pending layout and binding work has
			// run.
			Dispatcher.BeginInvoke(new Func<System.Threading.Tasks.Task>(async () =>
			{
				await newItemWizardViewModel.LoadedCommand.ExecuteAsync(sender);
			}), System.Windows.Threading.DispatcherPriority.ContextIdle, new object[] { });
		}
	}
}
