namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    internal partial class PrequalifiedConnectionChecksHelper
    {
    }
}
