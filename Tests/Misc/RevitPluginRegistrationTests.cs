using System.IO;
using System.Reflection;
using SyneLin.PluginReg;
using Xunit;

namespace Tests.Misc
{
    // registration of the Revit link with one Revit year
    public class RevitPluginRegistrationTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // the provider the registration picks for a year, with the year it registers under
        private static (string Year, string Manifest, string Assembly) Provider(string version)
        {
            var args = new object[] { version };
            object provider = typeof(RegRevitPlugIn).GetMethod("GetPluginProvider", Any).Invoke(null, args);
            string Field(string name) => (string)typeof(RegRevit).GetField(name, Any).GetValue(provider);
            return ((string)args[0], Field("revitAddin"), Field("revitPluginName"));
        }

        // each year 2019-2024 has its own assembly and the shared manifest name; no year means
        // 2019; any other text gets the yearless assembly and the older manifest name
        [Fact]
        public void YearPicksItsPluginAssembly()
        {
            Assert.Equal(("2019", "IdeaConnectionPlugin.addin", "PrideZa.RevitPlugin2019.dll"), Provider(null));
            Assert.Equal(("2019", "IdeaConnectionPlugin.addin", "PrideZa.RevitPlugin2019.dll"), Provider(" "));
            Assert.Equal(("2022", "IdeaConnectionPlugin.addin", "PrideZa.RevitPlugin2022.dll"), Provider("2022"));
            Assert.Equal(("2024", "IdeaConnectionPlugin.addin", "PrideZa.RevitPlugin2024.dll"), Provider("2024"));
            Assert.Equal(("2025", "IdeaConnection.addin", "PrideZa.RevitPlugin.dll"), Provider("2025"));
        }

        // with no Revit among the installed programs (Mono's registry emulation, kept in an
        // empty temp folder when this is the process's first registry use), both calls answer 1
        // and no manifest is written
        [Fact]
        public void RevitNotInstalledWritesNothing()
        {
            var integration = new LinkInstallerIntegration(Path.GetTempPath());
            string old = System.Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "reg-" + System.Guid.NewGuid().ToString("N")));
            try
            {
                Assert.Equal(1, RegRevitPlugIn.RegisterRevitDPlugIn("2023", integration));
                Assert.Equal(1, RegRevitPlugIn.UnRegisterRevitDPlugIn("2023", integration));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", old);
            }
            Assert.False(File.Exists(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                "Autodesk", "Revit", "Addins", "2023", "IdeaConnectionPlugin.addin")));
        }
    }
}
