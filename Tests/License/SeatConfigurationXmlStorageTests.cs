using System.IO;
using System.Xml.Serialization;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class SeatConfigurationXmlStorageTests
    {
        // an old Authentication.xml is moved to SeatV2/Configuration.xml (its modules become the
        // active features by name) and deleted; the next load reads the V2 file; with neither
        // file there is no configuration
        [Fact]
        public void OldAuthenticationFileIsMigratedToTheV2File()
        {
            AvailableFeaturesCacheStorageTests.InTempAppData(folder =>
            {
                var storage = new SeatConfigurationXmlStorage();
                Assert.Null(storage.LoadLicenseOptions());

                string v1 = Path.Combine(Directory.CreateDirectory(folder).FullName, "Authentication.xml");
                using (var w = new StreamWriter(v1))
                    new XmlSerializer(typeof(AuthenticationForm)).Serialize(w, new AuthenticationForm { KeepUserSignedIn = true, Modules = new Modules { CEx = true, Edu = true } });

                var migrated = storage.LoadLicenseOptions();
                Assert.True(migrated.KeepUserSignedIn);
                Assert.True(migrated.ActiveFeatures["CEx"]);
                Assert.False(migrated.ActiveFeatures["Trial"]);
                Assert.False(File.Exists(v1));
                Assert.True(File.Exists(Path.Combine(folder, "SeatV2", "Configuration.xml")));

                var reread = storage.LoadLicenseOptions();
                Assert.True(reread.KeepUserSignedIn);
                Assert.Equal(9, reread.ActiveFeatures.Count);
                Assert.True(reread.GetFeatureRequestedStatus(FeatureId.Edu));
                Assert.False(reread.GetFeatureRequestedStatus(FeatureId.Trial));
            });
        }
    }
}
