/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
        
internal sealed class ImageDictionary
{
        #region

        internal static readonly ImageDictionary activeVariable = null;

        #endregion
}
