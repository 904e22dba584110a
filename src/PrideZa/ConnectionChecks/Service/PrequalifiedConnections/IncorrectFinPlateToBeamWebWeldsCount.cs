/*
 * Failing input check whose message fills the fin-plate-to-beam-web weld count resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class IncorrectFinPlateToBeamWebWeldsCount : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeWeldedWith3WeldsToBeamWeb, ItemName);
    }
}
