/*
 * Declares three sealed classes, each holding a static readonly field typed as the declaring
 * class; no initializer or static constructor assigns these fields, so each reads null.
 */
using System.Windows.Media.Imaging;

namespace PrideZa.SMember
{
    internal sealed class BitmapFactory
    {
        internal static readonly BitmapFactory reasonCache;
    }

    internal sealed class BitmapFactoryImageSerializer
    {
        internal static readonly BitmapFactoryImageSerializer reasonCache;
    }

    internal sealed class BitmapFactoryWindowDictionary
    {
        protected internal static readonly BitmapFactoryWindowDictionary reasonCache;
    }
}
