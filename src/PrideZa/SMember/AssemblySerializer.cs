/*
 * Three sealed classes, each with one static readonly field typed as the class; lacking an
 * initializer or static constructor, every field stays at null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblySerializer
    {
        protected internal static readonly AssemblySerializer reasonCache;
    }

    internal sealed class AssemblySerializerImageSerializer
    {
        protected internal static readonly AssemblySerializerImageSerializer reasonCache;
    }

    internal sealed class AssemblySerializerWindowDictionary
    {
        protected internal static readonly AssemblySerializerWindowDictionary reasonCache;
    }
}
