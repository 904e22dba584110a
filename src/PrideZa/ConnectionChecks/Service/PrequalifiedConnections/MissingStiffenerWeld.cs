/*
 * Failing input check whose message fills the stiffener-weld resource's placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingStiffenerWeld : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeWeldedToEndPlateAndToBeamFlange, ItemName);
    }
}
