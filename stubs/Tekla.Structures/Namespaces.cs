// Stands in for namespaces of the Tekla Structures API that the callers here import but take
// nothing from (host program's API, not rebuilt): each holds only an internal marker, so that
// the using directives resolve.
namespace Tekla.Structures.Filtering
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Filtering.Categories
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Plugins
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Dialog
{
    internal static class NamespaceMarker
    {
    }
}
