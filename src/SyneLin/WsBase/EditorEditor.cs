/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
        
internal sealed class EditorEditor
{
        #region

        internal static readonly EditorEditor activeVariable = null;

        #endregion
}
