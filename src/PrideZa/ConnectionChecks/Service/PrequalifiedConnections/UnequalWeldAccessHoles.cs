namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class UnequalWeldAccessHoles : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.BothWeldAccessHolesIn0ShallBeIdentical, ItemName);
    }
}
