/*
 * Defines a uint-backed enum with four named values, plus three sealed classes whose self-typed
 * static readonly fields are never assigned and stay null.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// No member equals 0, so default(AssistantFactory) matches none of the named values, not even
    /// None.
    /// </summary>
    internal enum AssistantFactory : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4,
    }

    internal sealed class AssistantFactoryAspectSerializer
    {
        internal static readonly AssistantFactoryAspectSerializer reasonCache;
    }

    internal sealed class AssistantFactoryImageSerializer
    {
        internal static readonly AssistantFactoryImageSerializer reasonCache;
    }

    internal sealed class AssistantFactoryWindowDictionary
    {
        internal static readonly AssistantFactoryWindowDictionary reasonCache;
    }
}
