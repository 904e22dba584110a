/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using System.Resources;

namespace SyneLin.WsBase;
        
internal sealed class RegistryProvider
{
        #region

        protected internal static readonly RegistryProvider activeVariable = null;

        #endregion
}
