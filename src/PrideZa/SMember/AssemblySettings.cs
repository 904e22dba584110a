/*
 * Three sealed classes, each with a static readonly field of its own type; nothing initializes
 * these fields, so every one reads as null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblySettings
    {
        internal static readonly AssemblySettings reasonCache;
    }

    internal sealed class AssemblySettingsImageSerializer
    {
        internal static readonly AssemblySettingsImageSerializer reasonCache;
    }

    internal sealed class AssemblySettingsWindowDictionary
    {
        internal static readonly AssemblySettingsWindowDictionary reasonCache;
    }
}
