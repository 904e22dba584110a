/*
 * Base for input-check failures. It fixes CheckStatus at false, and every derived check shown here
 * inherits that value.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.ConnectionPlugIn;

    internal class PrequalifiedConnectionInputCheck : PrequalifiedConnectionCheck, IPrequalifiedConnectionInputCheck
    {
        public override bool CheckStatus => false;
    }
}
