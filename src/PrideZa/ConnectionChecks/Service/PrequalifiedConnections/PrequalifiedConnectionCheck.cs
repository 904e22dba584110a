/*
 * Root of every check result here. Unless a subclass overrides them, Description returns null and
 * CheckStatus returns false.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.ConnectionPlugIn;

    internal abstract class PrequalifiedConnectionCheck : IPrequalifiedConnectionCheck
    {
        public virtual string Description { get; }

        public virtual bool CheckStatus { get; }

        public string ItemName { get; set; }
    }
}
