using System;
using System.Windows;
using Prism.Services.Dialogs;

namespace GALVENO.UI.Common.Dialogs
{
	/// <summary>
	/// Message boxes shown for a dialog service: an error, a warning, an information or a question over the main
	/// window; the callback (may be null) gets the button the user chose.
	/// </summary>
	public static class DialogServiceExtensions
	{
		public static void ShowError(this IDialogService dialogService, string message, string title, Action<IDialogResult> callback) =>
			Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error, callback);

		public static void ShowWarning(this IDialogService dialogService, string message, string title, MessageBoxButton buttons, Action<IDialogResult> callback) =>
			Show(message, title, buttons, MessageBoxImage.Warning, callback);

		public static void ShowInformation(this IDialogService dialogService, string message, string title, Action<IDialogResult> callback) =>
			Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information, callback);

		/// <summary>A question with Yes and No, and Cancel when <paramref name="withCancel"/> is set.</summary>
		public static void ShowConfirmDialog(this IDialogService dialogService, string message, string title, bool withCancel, Action<IDialogResult> callback) =>
			Show(message, title ?? string.Empty, withCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question, callback);

		private static void Show(string message, string title, MessageBoxButton buttons, MessageBoxImage image, Action<IDialogResult> callback)
		{
			Window owner = Application.Current?.MainWindow;
			MessageBoxResult result = owner != null ? MessageBox.Show(owner, message, title, buttons, image) : MessageBox.Show(message, title, buttons, image);
			callback?.Invoke(new DialogResult(result == MessageBoxResult.OK ? ButtonResult.OK : result == MessageBoxResult.Cancel ? ButtonResult.Cancel : result == MessageBoxResult.Yes ? ButtonResult.Yes : result == MessageBoxResult.No ? ButtonResult.No : ButtonResult.None));
		}
	}
}
