using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PrideZa.RcsRestApi.Controllers;
using Xunit;

namespace Tests.Programs
{
    public class RcsRestApiTests
    {
        private static (HttpStatusCode Status, string Body) Get(string url)
        {
            try
            {
                using (var response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
                    return (response.StatusCode, new StreamReader(response.GetResponseStream()).ReadToEnd());
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                return (response.StatusCode, null);
            }
        }

        // The service as a user starts it on a free loopback port: the version request answers with
        // the version of the controller's assembly, an unknown path with 404.
        [Fact]
        public void TheVersionIsServedAndAnUnknownPathIsNotFound()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(RcsRestApiTests).Assembly.CodeBase).LocalPath),
                "../../../../apps/RcsRestApi/bin/Debug/net48/RcsRestApi.exe"));
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                try
                {
                    string line;
                    while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("Application started")) { }
                    Assert.NotNull(line);

                    var version = Get($"http://127.0.0.1:{port}/clients/idea-service-version");
                    Assert.Equal(HttpStatusCode.OK, version.Status);
                    Assert.Equal(typeof(ClientController).Assembly.GetName().Version.ToString(), version.Body);
                    Assert.Equal(HttpStatusCode.NotFound, Get($"http://127.0.0.1:{port}/clients/unknown").Status);
                }
                finally
                {
                    process.Kill();
                }
            }
        }
    }
}
