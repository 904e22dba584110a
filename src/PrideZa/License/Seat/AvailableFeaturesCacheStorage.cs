/*
 * Persists available feature ids as an XML list of strings in Features.xml under the SeatV2 config
 * subfolder, and reads them back as Feature objects. Loading returns null when the file is missing
 * or cannot be read, which the cache treats as a miss; storing null deletes the file. When the
 * file is missing, loading also deletes the Features.xml located by
 * GetSyneLinFolderConfigFilePath, without the subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	/// <inheritdoc/>
	internal class AvailableFeaturesCacheStorage : IAvailableFeaturesCacheStorage
	{

		/// <inheritdoc/>
		public List<IFeature> LoadAvailableFeatures()
		{
			(var filePath, var fileFullName) = LicenseStringConstants.GetSyneLinSubfolderConfigFilePath("SeatV2", "Features.xml");

			if (File.Exists(fileFullName))
			{
				try
				{
					ideaLogger.LogDebug("Loading available features from cache file '{Path}'...", fileFullName);

					XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
					using var sr = new StreamReader(fileFullName);

					var availableFeatures = serializer.Deserialize(sr) as List<string>;

					ideaLogger.LogDebug("Loaded available features {@Features} from cache file '{Path}'...", availableFeatures, fileFullName);

					// Ids that fail Feature construction are logged and dropped, so [A, bad, B]
					// loads as two features.
					return availableFeatures.Select(featureIdStr =>
					{
						try
						{
							return new Feature(featureIdStr);
						}
						catch (Exception ex)
						{
							ideaLogger.LogDebug("Parsing of the features id '{FeatureId}' failed", ex, featureIdStr);
							return null;
						}
					}).Where(feature => feature != null).ToList<IFeature>();
				}
				catch (Exception ex)
				{
					// Any read or XML error, including a file that yields no list, returns null so
					// the caller fetches online instead.
					ideaLogger.LogDebug("Loading of the features cache file '{Path}' failed", ex, fileFullName);
					return null;
				}
			}

			ideaLogger.LogDebug("Available features cache file '{Path}' does not exist.", fileFullName);

            // Removing the older cache file is best effort: errors are only logged and null is
            // still returned.
            try
            {
                (var filePathRemove, var fileFullNameRemove) = LicenseStringConstants.GetSyneLinFolderConfigFilePath("Features.xml");

                if (File.Exists(fileFullNameRemove))
                {
                    File.Delete(fileFullNameRemove);

                    ideaLogger.LogDebug("Deleted available features cache V1 file '{Path}'.", fileFullNameRemove);
                }
            }
            catch(Exception ex)
            {
                ideaLogger.LogDebug("V1 feature cache migration failed", ex);
            }

			return null;
		}

		/// <inheritdoc/>
		public void StoreAvailableFeatures(List<IFeature> features)
		{
			(var filePath, var fileFullName) = LicenseStringConstants.GetSyneLinSubfolderConfigFilePath("SeatV2", "Features.xml");

			// A null list removes the cache file so the next load misses, while an empty list is
			// still written and loads back as empty.
			if (features != null)
			{
				var featuresStrList = features.Select(feature => feature.Id.ToString()).ToList();

				ideaLogger.LogDebug("Saving available features {Features} to cache file '{Path}'...", string.Join(", ", featuresStrList), fileFullName);

				XmlSerializer serializer = new XmlSerializer(typeof(List<string>));

				if (! Directory.Exists(filePath))
				{
					Directory.CreateDirectory(filePath);
				}

				// StreamWriter on a path replaces any existing file content.
				using (StreamWriter sw = new StreamWriter(fileFullName))
				{
					serializer.Serialize(sw, featuresStrList);
				}

				ideaLogger.LogDebug("Saved successfully.");
			}
			else
			{
				if (File.Exists(fileFullName))
				{
					ideaLogger.LogDebug("Deleting available features cache file '{Path}'...", fileFullName);
					File.Delete(fileFullName);
				}
				else
				{
					ideaLogger.LogDebug("Deletion of available features cache file '{Path}' skipped, does not exist.", fileFullName);
				}
			}
		}

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.featurescachestorage");
	}
}
