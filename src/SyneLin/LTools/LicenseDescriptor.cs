/*
 * Returns fixed values: an empty license description and -1 for the remaining days.
 */
using System.Security.Cryptography;

namespace SyneLin.LTools
{
    internal static class LicenseDescriptor
    {
        internal static string GetLicenseDescription()
        {
            return string.Empty;
        }
        internal static int GetRemainigDays()
        {
            return -1;
        }
    }
}
