/*
 * Failing input check whose message fills the incorrect-fin-plate-shape resource's placeholder
 * with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class IncorrectFinPlateGeometry : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShapeIsIncorrectShallBeMadeOfOnly6StraightLines, ItemName);
    }
}
