/*
 * Reports whether a unit test run is in progress by checking every assembly loaded in the current
 * application domain for a full name that begins with the test framework's name.
 */
using System.Linq;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes
{
    public static class DebugTestManager
    {
       
        public static bool IsUnitTestRunning()
        {
            var testAssemblyName = "Microsoft.VisualStudio.QualityTools.UnitTestFramework";
            // A prefix match on the full name accepts any version or culture of that assembly.
            return System.AppDomain.CurrentDomain.GetAssemblies().Any(
                a => a.FullName.StartsWith(testAssemblyName));
        }


        public static void GetDebugCodeType(ref CodeType codeType)
        {
        }
    }
}
