// The prequalified connection checks import this namespace; none of its types is used by the
// code in the repository, so it is declared here empty for the imports to resolve.
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType
{
}
