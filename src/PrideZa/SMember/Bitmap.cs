/*
 * Declares a sealed class with a static readonly self-typed field, never assigned.
 */
namespace PrideZa.SMember
{
    internal sealed class Bitmap
    {
        protected internal static readonly Bitmap reasonCache;
    }
}
