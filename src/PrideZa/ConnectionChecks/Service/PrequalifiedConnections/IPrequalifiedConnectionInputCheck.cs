namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    /// <summary>
    /// A check of the connection input; the report lists these apart from the limit checks.
    /// </summary>
    public interface IPrequalifiedConnectionInputCheck : IPrequalifiedConnectionCheck
    {
    }
}
