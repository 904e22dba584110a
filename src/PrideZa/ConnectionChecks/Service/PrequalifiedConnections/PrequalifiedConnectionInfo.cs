/*
 * Base for informational results that carry a connection type and a moment frame system. Both are
 * get-only virtual properties that return defaults unless a subclass, such as InfoSystem,
 * overrides them.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.ConnectionPlugIn;

    internal class PrequalifiedConnectionInfo : PrequalifiedConnectionCheck, IPrequalifiedConnectionInfo
    {
        public virtual PrequalifiedConnectionType ConnectionType { get; }

        public virtual MomentFrameSystem MomentFrameSystem { get; }
    }
}
