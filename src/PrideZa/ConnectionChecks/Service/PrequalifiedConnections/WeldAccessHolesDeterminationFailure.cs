namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class WeldAccessHolesDeterminationFailure : PrequalifiedConnectionInputCheck
    {
        /// <summary>
        /// The message states that two notches are expected, so this item also covers the case
        /// where that count is not found.
        /// </summary>
        public override string Description => string.Format(Resources.FailedToDetermineWeldAccessHolesFor0TwoNotchesShallBeUsed, ItemName);
    }
}
