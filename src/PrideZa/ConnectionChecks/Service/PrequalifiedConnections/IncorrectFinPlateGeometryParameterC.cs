/*
 * Failing input check for fin plate parameter C. Its message fills the resource's placeholder with
 * ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class IncorrectFinPlateGeometryParameterC : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ParametersAreIncorrectShallBeEqual, ItemName);
    }
}
