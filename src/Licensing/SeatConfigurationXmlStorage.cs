/*
 * Writes a SeatConfigurationV2 as XML to a resolved "License" location and reads it back,
 * migrating an older format when the current file is absent. Loading tries the current file first.
 * If its directory or file is missing, it reads an AuthenticationForm from the V1 path, converts
 * it, copies its per-setting secured flags, saves the result through StoreLicenseOptions, and
 * deletes the V1 file. Load failures are logged and give null, while store failures reach the
 * caller.
 */
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using PrideZa.Diagnostics;

namespace Licensing
{
    internal class SeatConfigurationXmlStorage : ISeatConfigurationXmlStorage
    {
        private static IIdeaLogger logger = PrideZa.Diagnostics.LoggerFactory.Create("SeatConfiguration", LoggerCreationOptions.Throw);

        public void StoreLicenseOptions(SeatConfigurationV2 seatConfiguration)
        {
            // These resolver arguments must match those in LoadLicenseOptions, or a stored
            // configuration will not be found on the next load.
            var (dirPath, filePath) = StoragePathResolver.GetFilePath("License", "LicenseConfiguration.xml");
            logger.Warning($"Storing license configuration to {filePath}");

            var xmlSerializerSeat = new XmlSerializer(typeof(SeatConfigurationV2));

            // The missing directory is created first so that opening the StreamWriter does not
            // fail with DirectoryNotFoundException.
            if (!Directory.Exists(dirPath))
            {
                DirectoryInfo di = Directory.CreateDirectory(dirPath);
            }

            // Store configuration V2
            using (StreamWriter strWriter = new StreamWriter(filePath))
            {
                // StreamWriter replaces any existing file, and there is no try here, so
                // serialization or I/O errors propagate to the caller, including the migration
                // path below.
                xmlSerializerSeat.Serialize(strWriter, seatConfiguration);
            }

            logger.Warning("License configuration stored");
        }

        public SeatConfigurationV2? LoadLicenseOptions()
        {
            var (dirPath, filePath) = StoragePathResolver.GetFilePath("License", "LicenseConfiguration.xml");

            try
            {
                logger.Warning($"Loading license configuration from {filePath}");

                XmlSerializer xmlSerializerSeat = new XmlSerializer(typeof(SeatConfigurationV2));

                // Both checks must pass. If either fails, loading falls through to the V1
                // migration instead.
                if (Directory.Exists(dirPath) && File.Exists(filePath))
                {
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        // A file whose root is not a SeatConfigurationV2 makes Deserialize throw,
                        // which the outer catch turns into a null result without trying V1.
                        if (xmlSerializerSeat.Deserialize(reader) is SeatConfigurationV2 configuration)
                        {
                            // Configuration files that lack the settings element get defaults, so
                            // a returned configuration always has non-null SeatSettingsV2.
                            if (configuration.SeatSettingsV2 == null)
                            {
                                configuration.SeatSettingsV2 = SeatSettings.Default();
                            }
                            logger.Warning($"Loaded license configuration from {filePath}");
                            return configuration;
                        }
                    }
                }
                else
                {
                    logger.Warning($"No license configuration found in {filePath}, trying the old configuration file");

                    //try V1 config file
                    (dirPath, filePath) = StoragePathResolver.GetFilePathV1("LicenseConfigurationV1.xml");

                    //old configuration
                    try
                    {
                        // This inner try keeps V1 failures separate. They are logged here and end
                        // in the final return null, never reaching the outer catch.
                        XmlSerializer xmlSerializerAuthFormatGlobal = new XmlSerializer(typeof(AuthenticationForm));
                        if (Directory.Exists(dirPath) && File.Exists(filePath))
                        {
                            logger.Warning($"Loading license configuration from {filePath}");

                            SeatConfigurationV2? retVal = null;
                            using (StreamReader reader = new StreamReader(filePath))
                            {
                                if (xmlSerializerAuthFormatGlobal.Deserialize(reader) is AuthenticationForm authForm)
                                {
                                    if (authForm.Settings == null)
                                    {
                                        // Defaults are filled in so the converter and the
                                        // Is...Secured reads below never dereference null
                                        // settings.
                                        authForm.Settings = AuthenticationForm.Default();
                                    }

                                    var seatConfigurationV2 = new SeatConfigurationV2();
                                    seatConfigurationV2.SeatSettingsV2 = AuthenticationFormV1Converter.Convert(authForm);

                                    // Keys use nameof on SeatSettings properties, so a property
                                    // rename keeps the keys consistent, and each value is the V1
                                    // flag for that setting.
                                    Dictionary<string, bool> securedSettings = new Dictionary<string, bool>
                                    {
                                        { nameof(SeatSettings.LogLevel), authForm.Settings.IsLogLevelSecured },
                                        { nameof(SeatSettings.LogFileKeepCount), authForm.Settings.IsLogFileKeepCountSecured },
                                        { nameof(SeatSettings.LogFileLocation), authForm.Settings.IsLogFileLocationSecured },
                                        { nameof(SeatSettings.CloudBaseUrl), authForm.Settings.IsCloudBaseUrlSecured },
                                        { nameof(SeatSettings.LicenseConfigurationSource), authForm.Settings.IsLicenseConfigurationSourceSecured },
                                        { nameof(SeatSettings.RlmHost), authForm.Settings.IsRlmHostSecured },
                                        { nameof(SeatSettings.RlmPort), authForm.Settings.IsRlmPortSecured },
                                        { nameof(SeatSettings.CheckInterval), authForm.Settings.IsCheckIntervalSecured },
                                        { nameof(SeatSettings.CheckLevel), authForm.Settings.IsCheckLevelSecured }
                                    };

                                    seatConfigurationV2.SecuredSettings(securedSettings);
                                    retVal = seatConfigurationV2;
                                    logger.Warning($"Loaded license configuration from {filePath}");
                                }
                            }

                            if (retVal != null)
                            {
                                // Saving the migrated result lets the next load find the V2 file
                                // and skip this branch.
                                this.StoreLicenseOptions(retVal);
                            }

                            // The V1 file is deleted only after a successful save. If
                            // StoreLicenseOptions throws, the catch skips the delete and the V1
                            // file stays for another attempt.
                            File.Delete(filePath);
                            return retVal;
                        }
                    }
                    catch (Exception exc)
                    {
                        logger.Error("Error reverting old configuration", exc);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error("Error loading license configuration", exc);
            }

            // This is reached when neither file yields a configuration or when an exception was
            // caught.
            return null;
        }
    }
}
