using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>Message boxes of the suite, shown over the given owner or else over DefaultOwner.</summary>
    public static class MessageDialog
    {
        /// <summary>The owner of dialogs shown without one (normally the program's main window); may be null.</summary>
        public static object DefaultOwner { get; set; }

        public static void Error(string message, Window owner = null)
        {
            Window window = owner ?? DefaultOwner as Window;
            if (window != null)
            {
                MessageBox.Show(window, message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
