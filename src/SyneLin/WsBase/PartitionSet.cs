/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class PartitionSet
{
        #region

        internal static readonly PartitionSet activeVariable = null;

        #endregion
}
