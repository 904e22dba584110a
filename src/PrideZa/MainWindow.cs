using System.Windows;

namespace PrideZa
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Shows a message box owned by this window, so it opens over it, with the window title as
		/// caption.
		/// </summary>
		public MessageBoxResult ShowRelativeMessageBox(string message, MessageBoxButton button, MessageBoxImage icon)
		{
			return MessageBox.Show(this, message, this.Title, button, icon);
		}
	}
}
