/*
 * Four sealed classes, each declaring a static readonly field typed as itself; since a static
 * readonly field is settable only by an initializer or static constructor and neither exists, each
 * field is permanently null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyQueue
    {
        protected internal static readonly AssemblyQueue reasonCache;
    }

    internal sealed class AssemblyQueueAspectSerializer
    {
        protected internal static readonly AssemblyQueueAspectSerializer reasonCache;
    }

    internal sealed class AssemblyQueueImageSerializer
    {
        protected internal static readonly AssemblyQueueImageSerializer reasonCache;
    }

    internal sealed class AssemblyQueueWindowDictionary
    {
        protected internal static readonly AssemblyQueueWindowDictionary reasonCache;
    }
}
