/*
 * Failing input check whose message fills the disallowed-beam-cross-section resource's placeholder
 * with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class BeamCrossSection : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.CrossSectionOfBeam0IsNotAllowed, ItemName);
    }
}
