/*
 * Failing input check whose message fills the beam-web-to-fin-plate weld resource's placeholder
 * with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingWeldBeamWebToFinPlate : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeWeldedToFinPlate, ItemName);
    }
}
