/*
 * Failing input check for a stiffener welded to the item but not to an end plate. ItemName fills
 * the first placeholder, and the endPlate text given to the constructor fills the second.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class MissingWeldStiffenerToEndPlate : PrequalifiedConnectionInputCheck
    {
        private string endPlate;

        public MissingWeldStiffenerToEndPlate(string endPlate)
        {
            this.endPlate = endPlate;
        }

        public override string Description => string.Format(Resources.StiffenerWeldedTo0IsNotWeldedTo1, ItemName, endPlate);
    }
}
