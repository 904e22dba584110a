/*
 * Failing input check with a fixed resource message for a missing dissipative beam; ItemName is
 * not used.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingDissipativeBeam : PrequalifiedConnectionInputCheck
    {
        public override string Description => Resources.ThereIsNoDissipativeBeam;
    }
}
