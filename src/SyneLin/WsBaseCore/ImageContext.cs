/*
 * Sealed class with a single static self reference that stays null.
 */
using System.ComponentModel.Design;

namespace SyneLin.WsBaseCore
{
    internal sealed class ImageContext
    {
        protected internal static readonly ImageContext queryDisposed;
    }
}
