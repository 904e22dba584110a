/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class SolutionFactory
{
        #region

        internal static readonly SolutionFactory activeVariable = null;

        #endregion
}
