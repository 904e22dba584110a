/*
 * Informational result that reports a connection type and a moment frame system. Both values are
 * supplied through the constructor and held in readonly fields, so they cannot change after
 * construction. The class overrides the get-only virtual properties of PrequalifiedConnectionInfo,
 * which would otherwise return their defaults.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.ConnectionPlugIn;

    internal class InfoSystem : PrequalifiedConnectionInfo
    {
        private readonly PrequalifiedConnectionType connectionType;
        private readonly MomentFrameSystem momentFrameSystem;

        public InfoSystem(PrequalifiedConnectionType connectionType, MomentFrameSystem momentFrameSystem)
        {
            this.connectionType = connectionType;
            this.momentFrameSystem = momentFrameSystem;
        }

        public override PrequalifiedConnectionType ConnectionType => connectionType;

        public override MomentFrameSystem MomentFrameSystem => momentFrameSystem;

        /// <summary>
        /// Fixed at true, unlike the input checks, which report false.
        /// </summary>
        public override bool CheckStatus => true;
    }
}
