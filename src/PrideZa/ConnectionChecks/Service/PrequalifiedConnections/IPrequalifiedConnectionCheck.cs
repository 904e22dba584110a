/*
 * One prequalified-connection check item: description, pass or fail status, and item name.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnectionCheck
    {
        string Description { get; }
        bool CheckStatus { get; }
        string ItemName { get; }
    }
}
