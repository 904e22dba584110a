/*
 * Failing input check whose message fills the beam-to-end-plate weld resource's placeholder with
 * ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingWeldBeamToEndPlate : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeWeldedToEndPlate, ItemName);
    }
}
