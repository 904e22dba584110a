// The code object factories of the report import these namespaces; none of their types is used by
// the code in the repository, so they are declared here empty for the imports to resolve.
namespace PrideZa.Connections.Report.Utils
{
}

namespace PrideZa.Connections.Report.Utils.Utils
{
}
