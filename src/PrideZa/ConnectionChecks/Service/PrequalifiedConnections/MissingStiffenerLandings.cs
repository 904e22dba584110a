/*
 * Failing input check whose message fills the stiffener-landings-determination-failure resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingStiffenerLandings : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.FailedToDetermineStiffenerLandingsFor0, ItemName);
    }
}
