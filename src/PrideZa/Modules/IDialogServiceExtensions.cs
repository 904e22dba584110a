using System;
using System.Windows;
using Prism.Services.Dialogs;

namespace PrideZa.Modules
{
	/// <summary>
	/// A question for a dialog service: Yes and No (and Cancel when asked for) over the main window;
	/// the callback (may be null) gets the button the user chose once the modal box is closed.
	/// </summary>
	public static class IDialogServiceExtensions
	{
		public static void ShowConfirmDialog(this IDialogService dialogService, string message, string title, bool withCancel, Action<IDialogResult> callback)
		{
			MessageBoxButton buttons = withCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo;
			Window owner = Application.Current?.MainWindow;
			MessageBoxResult result = owner != null
				? MessageBox.Show(owner, message, title ?? string.Empty, buttons, MessageBoxImage.Question)
				: MessageBox.Show(message, title ?? string.Empty, buttons, MessageBoxImage.Question);
			ButtonResult button = result == MessageBoxResult.Yes ? ButtonResult.Yes : result == MessageBoxResult.No ? ButtonResult.No : result == MessageBoxResult.Cancel ? ButtonResult.Cancel : ButtonResult.None;
			callback?.Invoke(new DialogResult(button));
		}
	}
}
