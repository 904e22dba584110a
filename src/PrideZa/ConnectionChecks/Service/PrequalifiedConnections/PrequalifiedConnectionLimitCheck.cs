/*
 * Generic limit check that pairs a measured ValueObject with a RequirementObject of the same type
 * T. Callers set both objects along with the optional Reference. CheckStatus is not overridden
 * here, so it stays false unless a subclass supplies it.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.ConnectionPlugIn;

    internal class PrequalifiedConnectionLimitCheck<T> : PrequalifiedConnectionCheck, IPrequalifiedConnectionLimitCheck
    {
        /// <summary>
        /// Value and Requirement call ToString on their objects, so ValueObject and
        /// RequirementObject must be set before either string is read.
        /// </summary>
        public virtual string Value => ValueObject.ToString();

        public virtual string Requirement => RequirementObject.ToString();

        public PrequalifiedConnectionReference Reference { get; set; }

        public virtual string ItemNameSpecification { get; }

        public T ValueObject { get; set; }

        public T RequirementObject { get; set; }

        /// <summary>
        ///  Joist (TypeIII Systems) - Limits that shall be merged into the group check
        /// </summary>
        public virtual bool ShouldBeMergedIntoGroupCheck { get; }
    }
}
