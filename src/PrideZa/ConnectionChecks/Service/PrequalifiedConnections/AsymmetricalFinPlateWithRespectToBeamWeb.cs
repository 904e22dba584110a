/*
 * Reports, as a failing input check, that the item named by ItemName is not symmetrical about the
 * beam web.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class AsymmetricalFinPlateWithRespectToBeamWeb : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources._0ShallBeSymmetricalWithRespectToBeamWeb, ItemName);
    }
}
