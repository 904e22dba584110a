namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class StiffenerDeterminationFailure : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.FailedToDetermineStiffenerWeldedToFlange0, ItemName);
    }
}
