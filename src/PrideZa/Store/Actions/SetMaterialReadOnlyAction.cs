using Redux;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Material to set as ReadOnly
    /// </summary>
    public sealed class SetMaterialReadOnlyAction : IAction
    {
        /// <summary>
        /// The flag applies to materials as a whole; no particular material is identified.
        /// </summary>
        public SetMaterialReadOnlyAction(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        /// <summary>
        /// Gets the read only
        /// </summary>
        public bool ReadOnly { get; }
    }
}
