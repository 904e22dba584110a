/*
 * Sealed class with only a static field of its own type and no initializer.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class OptionsToken
    {
        internal static readonly OptionsToken queryDisposed;
    }
}
