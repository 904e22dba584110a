/*
 * Three sealed classes, each with one static readonly field of its own type that no initializer or
 * static constructor sets, leaving it null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapEventArgs
    {
        internal static readonly BitmapEventArgs reasonCache;
    }

    internal sealed class BitmapEventArgsImageSerializer
    {
        internal static readonly BitmapEventArgsImageSerializer reasonCache;
    }

    internal sealed class BitmapEventArgsWindowDictionary
    {
        internal static readonly BitmapEventArgsWindowDictionary reasonCache;
    }
}
