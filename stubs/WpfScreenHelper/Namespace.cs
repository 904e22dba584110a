// Stands in for the WpfScreenHelper library: the suite imports its namespace without naming a type of it.
namespace WpfScreenHelper { internal static class NamespaceMarker { } }
