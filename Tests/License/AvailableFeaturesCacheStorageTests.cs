using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.License.Seat;
using Xunit;

namespace Tests.License
{
    public class AvailableFeaturesCacheStorageTests
    {
        // runs the action with the user's application data (the SyneLin folder's parent) in a
        // new temp folder
        internal static void InTempAppData(Action<string> action)
        {
            string config = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xdg-" + Guid.NewGuid().ToString("N"))).FullName;
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                Assert.Equal(config, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                action(Path.Combine(config, "SyneLin"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
                Directory.Delete(config, true);
            }
        }

        // the features are kept by name in SeatV2/Features.xml and read back; a name no longer
        // known is skipped; storing null deletes the file, so nothing is cached; with no V2 file
        // the old V1 file is deleted
        [Fact]
        public void FeaturesAreKeptByNameAndNullClearsTheCache()
        {
            InTempAppData(folder =>
            {
                var storage = new AvailableFeaturesCacheStorage();
                string file = Path.Combine(folder, "SeatV2", "Features.xml");

                storage.StoreAvailableFeatures(new List<IFeature> { new Feature(FeatureId.V24), new Feature(FeatureId.Basic) });
                Assert.Equal(new[] { "V24", "Basic" }, storage.LoadAvailableFeatures().Select(f => f.Id.ToString()));

                File.WriteAllText(file, File.ReadAllText(file).Replace(">V24<", ">V99<"));
                Assert.Equal(new[] { "Basic" }, storage.LoadAvailableFeatures().Select(f => f.Id.ToString()));

                storage.StoreAvailableFeatures(null);
                Assert.False(File.Exists(file));
                File.WriteAllText(Path.Combine(folder, "Features.xml"), "old");
                Assert.Null(storage.LoadAvailableFeatures());
                Assert.False(File.Exists(Path.Combine(folder, "Features.xml")));
            });
        }
    }
}
