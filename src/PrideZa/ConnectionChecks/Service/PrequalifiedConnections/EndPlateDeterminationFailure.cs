/*
 * Failing input check whose message fills the end-plate-determination-failure resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class EndPlateDeterminationFailure : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.FailedToDetermineEndPlateFor0, ItemName);
    }
}
