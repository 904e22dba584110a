using System;
using System.IO;
using PrideZa.ZennefenLink.Api;
using Xunit;

namespace Tests.Misc
{
    // the address of the analysis program's API, from SYNELIN/IdeaRFEMLink.config.json under the
    // user's local application data (a temp folder here: XDG_DATA_HOME under Mono)
    public class ApiPortReaderTests
    {
        private static string UriWith(string json)
        {
            string data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xdg-" + Guid.NewGuid().ToString("N"))).FullName;
            string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            try
            {
                Assert.Equal(data, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                if (json != null)
                    File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(data, "SYNELIN")).FullName, "IdeaRFEMLink.config.json"), json);
                return ApiPortReader.GetUri();
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", old);
            }
        }

        // a port from 1 to 65535 given as a number is used; no file, a port out of range, one
        // given as text and a broken file all give the default 8081
        [Fact]
        public void PortComesFromTheConfigFileOrDefaults()
        {
            Assert.Equal("http://localhost:9000", UriWith("{\"Port\": 9000}"));
            Assert.Equal("http://localhost:65535", UriWith("{\"Port\": 65535}"));
            foreach (string json in new[] { null, "{\"Port\": 0}", "{\"Port\": 65536}", "{\"Port\": \"9000\"}", "{Port" })
                Assert.Equal("http://localhost:8081", UriWith(json));
        }
    }
}
