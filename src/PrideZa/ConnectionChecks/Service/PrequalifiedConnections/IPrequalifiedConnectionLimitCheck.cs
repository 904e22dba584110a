/*
 * Limit check adding value and requirement strings, a reference, item specification, and whether
 * to merge it into a group check.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnectionLimitCheck : IPrequalifiedConnectionCheck
    {
        string Value { get; }
        string Requirement { get; }
        PrequalifiedConnectionReference Reference { get; }
        string ItemNameSpecification { get; }
        bool ShouldBeMergedIntoGroupCheck { get; }
    }
}
