/*
 * Failing input check whose message fills the fin-plate-determination-failure resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class FinPlateDeterminationFailure : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.FailedToDetermineFinPlateFor0, ItemName);
    }
}
