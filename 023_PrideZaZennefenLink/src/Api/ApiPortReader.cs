/*
 * Works out the local API base address. It reads a JSON config file from the user's local
 * application data folder and builds a localhost address from its Port value. That value must be
 * an integer from 1 to 65535. A missing file, a missing or out-of-range port, or any exception
 * while reading or parsing gives the default address instead.
 */
using PrideZa.Diagnostics;
using System;
using System.IO;
using System.Text.Json;

namespace PrideZa.ZennefenLink.Api
{
	internal static class ApiPortReader
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("idearfemlink.api.apiportreader");

		private const string Uri = "http://localhost:8081";

		private const string SyneLinFolder = "SYNELIN";
		private const string ConfigFileName = "IdeaRSTABLink.config.json";

		public static string GetUri()
		{
			try
			{
				var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SyneLinFolder, ConfigFileName);
				if (File.Exists(filePath))
				{
					using var document = JsonDocument.Parse(File.ReadAllText(filePath));
					if (document.RootElement.TryGetProperty("Port", out var portProperty))
					{
						if (portProperty.TryGetInt32(out int port) && port > 0 && port <= 65_535)
						{
							ideaLogger.LogInformation($"IdeaRSTABLink.config.json file was found and port number {port} will be used.");
							return $"http://localhost:{port}";
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, so control continues to the default
				// return below.
				ideaLogger.LogInformation($"Following exception was thrown, when trying to read config.json file: \n{ex.Message}");
			}
			ideaLogger.LogInformation("No IdeaRSTABLink.config.json file was found or its content is not valid. Default port 8081 will be used.");
			
			return Uri;
		}
	}
}
