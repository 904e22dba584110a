/*
 * Three sealed classes each expose one static readonly field of their own type; none is assigned
 * in its declaration or a static constructor, so all stay null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyFactory
    {
        protected internal static readonly AssemblyFactory reasonCache;
    }

    internal sealed class AssemblyFactoryImageSerializer
    {
        internal static readonly AssemblyFactoryImageSerializer reasonCache;
    }

    internal sealed class AssemblyFactoryWindowDictionary
    {
        protected internal static readonly AssemblyFactoryWindowDictionary reasonCache;
    }
}
