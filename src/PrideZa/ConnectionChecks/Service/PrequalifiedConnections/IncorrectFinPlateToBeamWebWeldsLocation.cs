/*
 * Failing input check whose message fills the fin-plate-to-beam-web weld location resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class IncorrectFinPlateToBeamWebWeldsLocation : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0WeldsToBeamWebAreAtUnexpectedEdges, ItemName);
    }
}
