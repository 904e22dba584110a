/*
 * Failing input check whose message fills the beam-to-column-flange weld resource's placeholder
 * with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingWeldBeamToColumnFlange : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeWeldedToColumnFlange, ItemName);
    }
}
