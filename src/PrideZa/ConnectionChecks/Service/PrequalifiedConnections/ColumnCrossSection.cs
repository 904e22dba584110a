/*
 * Failing input check whose message fills the disallowed-column-cross-section resource's
 * placeholder with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class ColumnCrossSection : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.CrossSectionOfColumn0IsNotAllowed, ItemName);
    }
}
