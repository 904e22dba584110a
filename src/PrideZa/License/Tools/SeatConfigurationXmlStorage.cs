/*
 * Stores the seat configuration as XML in a fixed application subfolder and loads it back. Loading
 * tries the SeatV2 Configuration.xml first. If that file is absent, it reads Authentication.xml,
 * maps its keep-signed-in flag and module flags into a new configuration, saves that through
 * StoreLicenseOptions and deletes the old file. Any failure during loading is logged and gives
 * null.
 */
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrideZa.License.Tools;

internal class SeatConfigurationXmlStorage : ISeatConfigurationXmlStorage
{
	private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.options.authxml");

	public void StoreLicenseOptions(SeatConfigurationV2 seatConfiguration)
	{
		(string folderPath, string configFilePath) = LicenseStringConstants.GetSyneLinSubfolderConfigFilePath("SeatV2", "Configuration.xml");

		ideaLogger.LogDebug("Saving to file '" + configFilePath + "'...");

		var serializer = new XmlSerializer(typeof(SeatConfigurationV2));

		// The folder is created on demand, and StreamWriter creates or truncates the file, so each
		// store replaces all previous content.
		if (!Directory.Exists(folderPath))
			Directory.CreateDirectory(folderPath);

		using var writer = new StreamWriter(configFilePath);
		serializer.Serialize(writer, seatConfiguration);

		ideaLogger.LogDebug("Saved successfully.");
	}

	public SeatConfigurationV2? LoadLicenseOptions()
	{
		(string folderPath, string configFilePath) = LicenseStringConstants.GetSyneLinSubfolderConfigFilePath("SeatV2", "Configuration.xml");

		try
		{
			ideaLogger.LogDebug("Loading license options from V2 file '" + configFilePath + "'...");

			var serializer = new XmlSerializer(typeof(SeatConfigurationV2));

			// A missing folder is treated like a missing file rather than as an error.
			bool fileExists = false;
			if (Directory.Exists(folderPath))
				fileExists = System.IO.File.Exists(configFilePath);

			if (fileExists)
			{
				using var reader = new StreamReader(configFilePath);
				var configuration = serializer.Deserialize(reader) as SeatConfigurationV2;

				// A file without ActiveFeatures gets an empty dictionary, so a configuration
				// loaded here always has a non-null ActiveFeatures.
				if (configuration.ActiveFeatures == null)
				{
					configuration.ActiveFeatures = new System.Collections.Generic.Dictionary<string, bool>();
				}

				ideaLogger.LogDebug("File '" + configFilePath + "' successfully loaded.");
				return configuration;
			}
			else
			{
				ideaLogger.LogDebug("File '" + configFilePath + "' does not exist.");

				(string folderPath2, string configFilePath2) = LicenseStringConstants.GetSyneLinFolderConfigFilePath("Authentication.xml");
				try
				{
					var serializer2 = new XmlSerializer(typeof(AuthenticationForm));

					bool fileExists2 = false;
					if (Directory.Exists(folderPath2))
						fileExists2 = System.IO.File.Exists(configFilePath2);

					if (fileExists2)
					{
						ideaLogger.LogDebug("Migrating seat confgiuration from V1 file '" + configFilePath2 + "'...");

						SeatConfigurationV2 configuration = null;
						using (var reader2 = new StreamReader(configFilePath2))
						{
							var auth = serializer2.Deserialize(reader2) as AuthenticationForm;

							if (auth.Modules == null)
							{
								auth.Modules = new Modules();
							}

							// Each module flag becomes an ActiveFeatures entry keyed by its module
							// name; for example, Trial set to true in the old file gives
							// ActiveFeatures["Trial"] = true.
							configuration = new SeatConfigurationV2()
							{
								KeepUserSignedIn = auth.KeepUserSignedIn,
								ActiveFeatures = new()
								{
										{ "CEx", auth.Modules.CEx },
										{ "CEn", auth.Modules.CEn },
										{ "SEx", auth.Modules.SEx },
										{ "SEn", auth.Modules.SEn },
										{ "PEx", auth.Modules.PEx },
										{ "PEn", auth.Modules.PEn },
										{ "Deve", auth.Modules.Deve },
										{ "Trial", auth.Modules.Trial },
										{ "Edu", auth.Modules.Edu }
								}
							};
							ideaLogger.LogDebug("File '" + configFilePath2 + "' successfully loaded.");
						}

						// The old file is deleted only after the new file was written without an
						// exception; if saving fails, the catch below keeps the old file and null
						// is returned, so migration is tried again on the next load.
						StoreLicenseOptions(configuration);

						// No exception occurred -> we can remove the original file.
						System.IO.File.Delete(configFilePath2);

						return configuration;
					}
				}
				catch (Exception ex)
				{
					// Migration errors are caught here, so the outer catch only sees errors from
					// reading the V2 file.
					ideaLogger.LogDebug("V1 file loading failed", ex);
				}

			}
		}
		catch (Exception ex)
		{
			ideaLogger.LogInformation("V2 file loading failed", ex);
		}

		return null;
	}
}
