/*
 * Failing input check for extra stiffeners between a flange and an end plate. ItemName fills the
 * first placeholder, and the endPlate text given to the constructor fills the second.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MoreStiffenersBetweenFlangeAndEndPlate : PrequalifiedConnectionInputCheck
    {
        private string endPlate;

        public MoreStiffenersBetweenFlangeAndEndPlate(string endPlate)
        {
            this.endPlate = endPlate;
        }

        public override string Description => string.Format(Resources.MoreStiffenersBetween0And1HasBeenDetected, ItemName, endPlate);
    }
}
