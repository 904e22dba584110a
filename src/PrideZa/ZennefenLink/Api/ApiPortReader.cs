using PrideZa.Diagnostics;
using System;
using System.IO;
using System.Text.Json;

namespace PrideZa.ZennefenLink.Api
{
    /// <summary>
    /// Provides the url of the API on this machine.
    /// </summary>
    internal static class ApiPortReader
    {
        /// <summary>
        /// Default address, returned when no valid port is read from the settings file.
        /// </summary>
        private const string Uri = "http://localhost:8081";
        private const string SyneLinFolder = "SYNELIN";
        private const string ConfigFileName = "IdeaRFEMLink.config.json";
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("idearfemlink.api.apiportreader");

        /// <summary>
        /// Returns the url of the API on this machine. 
        /// Reads Port value from config.json.
        /// </summary>
        /// <returns> URL of the API on this machine. If port value cannot be read, returns "http://localhost:8081". </returns>
        public static string GetUri()
        {
            try
            {
                // Resolves to the SYNELIN folder under the user's local application data, so each
                // user can have a different port.
                string configFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            SyneLinFolder, ConfigFileName);

                if (File.Exists(configFilePath))
                {
                    string jsonContent = File.ReadAllText(configFilePath);
                    using JsonDocument doc = JsonDocument.Parse(jsonContent);

                    // The port is accepted only when it is a JSON integer in the range 1 to 65535;
                    // a missing, non-numeric, zero or out-of-range value falls through to the
                    // default.
                    if (doc.RootElement.TryGetProperty("Port", out var portElement) &&
                        portElement.TryGetInt32(out int port) &&
                        port > 0 && port <= 65535)
                    {
                        ideaLogger.LogInformation($"{ConfigFileName} file was found and port number {port} will be used.");
                        return $"http://localhost:{port}";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading or parsing, such as malformed JSON or an unreadable
                // file, is logged and the default is used instead of failing the caller.
                ideaLogger.LogInformation($"Following exception was thrown, when trying to read config.json file: \n" + ex.Message);
            }
            ideaLogger.LogInformation($"No {ConfigFileName} file was found or its content is not valid. Default port 8081 will be used.");
            return Uri;
        }
    }
}
