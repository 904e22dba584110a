// Stands in for the Telerik UI for WPF controls: the XAML namespace and the namespaces the suite
// imports without naming a type of them (each needs one type to exist).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]

namespace Telerik.Windows.Data { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.GridView { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.TabControl { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.RibbonView { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Navigation { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Docking { internal static class NamespaceMarker { } }
