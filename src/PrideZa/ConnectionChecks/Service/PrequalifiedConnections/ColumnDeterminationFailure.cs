/*
 * Failing input check with a fixed resource message for an undetermined column; ItemName is not
 * used.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class ColumnDeterminationFailure : PrequalifiedConnectionInputCheck
    {
        public override string Description => Resources.FailedToDetermineColumn;
    }
}
