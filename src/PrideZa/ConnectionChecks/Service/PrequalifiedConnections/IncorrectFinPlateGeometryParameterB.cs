/*
 * Failing input check for fin plate parameter B. Its message fills the resource's placeholder with
 * ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class IncorrectFinPlateGeometryParameterB : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ParametersAreIncorrectShallBeEqualAndPerpendicularToTheColumnFlange, ItemName);
    }
}
