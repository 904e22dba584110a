/*
 * Detects a unit test run by checking whether any loaded assembly's full name begins with the test
 * framework's name.
 */
using System.Linq;

namespace PrideZa.ConnectionBasicTypes
{
    public static class UnitTestDetector
    {
        public static bool IsUnitTestRunning()
        {
            string testAssemblyName = "Microsoft.VisualStudio.QualityTools.UnitTestFramework";
            return System.AppDomain.CurrentDomain.GetAssemblies().Any(
                a => a.FullName.StartsWith(testAssemblyName));
        }
    }
}
