/*
 * Three sealed classes, each with a self-typed static readonly field that has no initializer and
 * no static constructor, so the field always reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyEventArgs
    {
        internal static readonly AssemblyEventArgs reasonCache;
    }

    internal sealed class AssemblyEventArgsImageSerializer
    {
        internal static readonly AssemblyEventArgsImageSerializer reasonCache;
    }

    internal sealed class AssemblyEventArgsWindowDictionary
    {
        internal static readonly AssemblyEventArgsWindowDictionary reasonCache;
    }
}
