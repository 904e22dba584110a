/*
 * Failing input check for a dissipative beam that is not perpendicular to a column axis. ItemName
 * fills the first placeholder, and the axis text given to the constructor fills the second.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class DissipativeBeamPerpendicularToColumnAxis : PrequalifiedConnectionInputCheck
    {
        private string axis;

        public DissipativeBeamPerpendicularToColumnAxis(string axis)
        {
            this.axis = axis;
        }

        public override string Description => string.Format(Resources._0ShallBePerpendicularToColumnAxis1, ItemName, axis);
    }
}
