using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>Window shown modally over its owner; closing it through DialogResult ends ShowDialog.</summary>
    public class ModalDialogWindow : Window
    {
        public ModalDialogWindow()
        {
            WindowStartupLocation = StyleManager.DialogDefaultWindowLocation;
            ShowInTaskbar = false;
        }
    }
}
