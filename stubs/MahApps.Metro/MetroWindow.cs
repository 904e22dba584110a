// Stands in for the MahApps.Metro window toolkit: the styled window is a plain WPF window here.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}

// The suite imports the dialogs namespace without naming a type of it.
namespace MahApps.Metro.Controls.Dialogs { internal static class NamespaceMarker { } }
