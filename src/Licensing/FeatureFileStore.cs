/*
 * Stores the seat's feature list in a local file as an XML-serialized list of strings, and reads
 * it back as feature objects. Both methods resolve the directory and file path from the same
 * arguments, so GetFeatures reads the file that SetFeatures writes. GetFeatures returns null when
 * the file is absent or unreadable. In that case it also deletes a legacy cache file if one
 * exists. SetFeatures writes the feature ids, or deletes the file when given null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;

namespace Licensing
{
    internal class FeatureFileStore : ISeatFeatureSource
    {
        /// <summary>
        /// Gets logger.
        /// </summary>
        private static IIdeaLogger logger = LoggerCreator.GetLogger(MessageCatalog.GetString(1377), LoggerCreationOptions.Default);

        /// <summary>
        /// Return list of features stored in local file. It can return null.
        /// </summary>
        /// <returns>List of features.</returns>
        public List<IFeature> GetFeatures()
        {
            (string directory, string licenseFile) = StoragePathResolver.ResolvePaths(MessageCatalog.GetString(303), MessageCatalog.GetString(316));

            // Whether the file exists picks the branch: if present, it is parsed; if absent, the
            // legacy file is cleaned up and null is returned.
            if (File.Exists(licenseFile))
            {
                // Any failure reading or deserializing the whole file results in null, the same
                // result a missing file gives.
                try
                {
                    logger.Info("Loading stored features list from: {0}", licenseFile);

                    XmlSerializer ds = new(typeof(List<string>));
                    using (StreamReader stream = new(licenseFile))
                    {
                        // If the content is not a List<string>, "as" yields null, and the Select
                        // below throws ArgumentNullException, which the outer catch turns into a
                        // null result.
                        List<string> features = ds.Deserialize(stream) as List<string>;
                        logger.Info(MessageCatalog.GetString(450), features, licenseFile);
                        return features
                            .Select(fet =>
                            {
                                // Each entry has its own try, so one bad string is logged and
                                // skipped while the rest survive; for example, three entries with
                                // one unparseable give a list of two.
                                try
                                {
                                    return FeatureUtils.FeatureFromString(fet);
                                }
                                catch (Exception e)
                                {
                                    logger.Warn("Cannot parse feature '{0}'", e, fet);
                                    return null;
                                }
                            })
                            .Where(feature => feature != null)
                            .ToList();
                    }
                }
                catch (Exception e)
                {
                    logger.Warn("Cannot load features from file '{0}'", e, licenseFile);
                    return null;
                }
            }
            else
            {
                logger.Info("License file not found: {0}.", licenseFile);

                // try to get old cache feature file
                try
                {
                    (string cacheDirectory, string cacheLocalLicenseFile) = StoragePathResolver.ResolveLegacyPaths(MessageCatalog.GetString(316));
                    // This cleanup does not affect the result: whether it succeeds or fails, the
                    // method still returns null.
                    if (File.Exists(cacheLocalLicenseFile))
                    {
                        File.Delete(cacheLocalLicenseFile);
                        logger.Info(MessageCatalog.GetString(792), cacheLocalLicenseFile);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(MessageCatalog.GetString(893), ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Stores list of features to local file. Null removes the file.
        /// </summary>
        /// <param name="features">List of features.</param>
        public void SetFeatures(List<IFeature> features)
        {
            (string directory, string licenseFile) = StoragePathResolver.ResolvePaths(MessageCatalog.GetString(303), MessageCatalog.GetString(316));

            if (features != null)
            {
                // Features are stored as their Id.ToString() text, which GetFeatures later passes
                // to FeatureUtils.FeatureFromString.
                List<string> featureNames = features.Select(feature => feature.Id.ToString()).ToList();
                logger.Info(MessageCatalog.GetString(960), string.Join(MessageCatalog.GetString(163), featureNames), licenseFile);

                XmlSerializer serializer = new(typeof(List<string>));
                // The directory must exist before the StreamWriter opens the file, or the open
                // throws DirectoryNotFoundException.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // This overwrites any existing file, and exceptions here are not caught, so they
                // reach the caller, unlike in GetFeatures.
                using (StreamWriter writer = new(licenseFile))
                {
                    serializer.Serialize(writer, featureNames);
                }

                logger.Debug(MessageCatalog.GetString(1085));
                return;
            }

            // A null list means clear the stored features: delete the file if present, otherwise
            // only log.
            if (File.Exists(licenseFile))
            {
                logger.Info(MessageCatalog.GetString(1124), licenseFile);
                File.Delete(licenseFile);
                return;
            }

            logger.Info(MessageCatalog.GetString(1225), licenseFile);
        }
    }
}
