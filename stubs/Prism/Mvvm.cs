// Stands in for Prism's view-model namespace (Prism.Mvvm): the suite imports it without naming a type of it.
namespace Prism.Mvvm { internal static class NamespaceMarker { } }
