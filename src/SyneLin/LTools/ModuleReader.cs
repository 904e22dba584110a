/*
 * Returns an empty string as the configuration file path on every call.
 */
using System.Windows;

namespace SyneLin.LTools
{
    internal static class ModuleReader
    {
        internal static string GetConfigFilePath()
        {
            return string.Empty;
        }
    }
}
