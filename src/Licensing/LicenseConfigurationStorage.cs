/*
 * Reads and writes the license seat options, translating between the stored form, keyed by
 * feature-name strings, and a FeatureId-keyed dictionary. Loading reads the XML storage and falls
 * back to the built-in defaults when nothing is stored or reading fails. Saving loads a fresh
 * baseline and hands the caller a copy to edit asynchronously. It then compares the copy with the
 * baseline by value. Only when they differ is the copy written back and other processes notified.
 */
namespace Licensing;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

internal class LicenseConfigurationStorage : IConfigurationStorage
{
    private ICrossProcessCommunication _crossProcessCommunication;
    private readonly ISeatConfigurationXmlStorage _xmlStorage;
    private readonly IRequestedFeaturesConfigurationJsonStorage _jsonStorage;

    public LicenseConfigurationStorage(
        ICrossProcessCommunication crossProcessCommunication,
        ISeatConfigurationXmlStorage xmlStorage,
        IRequestedFeaturesConfigurationJsonStorage jsonStorage)
    {
        _crossProcessCommunication = crossProcessCommunication;
        _xmlStorage = xmlStorage;
        _jsonStorage = jsonStorage;
    }

    private static readonly IIdeaLogger _logger = IdeaLoggerFactory.Create<LicenseConfigurationStorage>();

    /// <inheritdoc />
    public IConfigurationOptionsV2 LoadConfigurationOptions()
    {
        return LoadOptions();
    }

    public bool AnyFeauresSelected()
    {
        IConfigurationOptionsV2 configurationOptions = LoadConfigurationOptions();
        return configurationOptions.HaveAllFeaturesSelected();
    }
    

    /// <inheritdoc />
    public async Task SaveConfigurationAsync(Func<IConfigurationOptionsV2, Task> optionsActionAsync)
    {
        // The baseline is read from storage on every save, so the comparison is against what is
        // stored now, or the defaults if loading failed.
        ConfigurationOptions optionsBefore = LoadOptions();
        // The callback edits a copy with its own dictionary. Without the copy, edits would also
        // change optionsBefore, the two would always compare equal, and nothing would be saved.
        ConfigurationOptions optionsAfter = optionsBefore.Clone();
        
        await optionsActionAsync(optionsAfter).ConfigureAwait(false);
        
        // This uses the overloaded operator, which compares KeepSeatReserved and the feature
        // entries by value, not by reference.
        if (optionsAfter != optionsBefore)
        {
            _logger.Debug($"Options after change {optionsAfter}");
            // Feature keys are turned back into their enum names as strings, the form LoadOptions
            // parses when reading.
            SeatConfigurationV2 xmlOptions = new SeatConfigurationV2
            {
                KeepSeatReserved = optionsAfter.KeepSeatReserved,
                ActiveFeatures = optionsAfter.ActiveFeatures.ToDictionary(x => x.Key.ToString(), x => x.Value)
            };

            // save local
            _xmlStorage.StoreLicenseOptions(xmlOptions);
            _logger.Debug("Option storage is saved");

            // Other processes are notified only after the local store has been written, and only
            // when something changed.
            _crossProcessCommunication.NotifyLicenseRequstedFeaturesChanges();
        }
        else
        {
            _logger.Debug($"Options not changed {optionsAfter}");
        }
    }

    private ConfigurationOptions LoadOptions()
    {
        _logger.Debug("Loading configuration");
        try
        {
            SeatConfigurationV2? seatRepo = _xmlStorage.GetOptions();
            if (seatRepo != null)
            {
                // Stored keys that do not parse to a FeatureId are dropped, so they also vanish
                // from the next save. If two stored keys parse to the same FeatureId, ToDictionary
                // throws and the catch below returns the defaults.
                var seatConfigurationV2 = new ConfigurationOptions
                {
                    KeepSeatReserved = seatRepo.KeepSeatReserved,
                    ActiveFeatures = seatRepo.ActiveFeatures.Select(x => new KeyValuePair<FeatureId?, bool>(ParseFeatureId(x.Key), x.Value)).Where(x => x.Key.HasValue).ToDictionary(x => x.Key.Value, x => x.Value)
                    };
                _logger.Debug($"Load configuration {seatConfigurationV2}");
                return seatConfigurationV2;
            }
        }
        catch (Exception ex)
        {
            // Any failure in reading or converting is logged and swallowed, and control falls
            // through to the same defaults used when storage returns null.
            _logger.Error("Error loading configuration", ex);
        }

        var defaultOption = new ConfigurationOptions();
        _logger.Debug($"Default configuration {defaultOption}");
        return defaultOption;
    }

    /// <summary>
    /// Enum.TryParse also accepts numeric strings, so "3" parses to the value 3 even if no member
    /// has that value.
    /// </summary>
    private static FeatureId? ParseFeatureId(string value)
    {
        return Enum.TryParse(value, out FeatureId featureId) ? featureId : (FeatureId?)null;
    }

    private class ConfigurationOptions : IConfigurationOptionsV2, IEquatable<ConfigurationOptions>
    {
        /// <summary>
        /// By default the seat is not kept reserved, and only features whose Feature reports
        /// IsSelectedByDefault are present, each mapped to true. All other features are absent
        /// rather than false.
        /// </summary>
        public ConfigurationOptions()
        {
            KeepSeatReserved = false;
            ActiveFeatures = new Dictionary<FeatureId, bool>();
            foreach (FeatureId featureId in Enum.GetValues(typeof(FeatureId)).Cast<FeatureId>())
            {
                if (new Feature(featureId).IsSelectedByDefault)
                {
                    ActiveFeatures[featureId] = true;
                }
            }
        }

        public ConfigurationOptions(ConfigurationOptions other)
        {
            KeepSeatReserved = other.KeepSeatReserved;
            ActiveFeatures = new Dictionary<FeatureId, bool>(other.ActiveFeatures);
        }

        public bool KeepSeatReserved { get; set; }

        public Dictionary<FeatureId, bool> ActiveFeatures { get; set; }

        public override string ToString()
        {
            return $"KeepSeatReserved: {KeepSeatReserved}, ActiveFeatures: {string.Join(", ", ActiveFeatures.Select(x => $"{x.Key}={x.Value}"))}";
        }

        public ConfigurationOptions Clone()
        {
            return new ConfigurationOptions(this);
        }

        public static bool operator ==(ConfigurationOptions left, ConfigurationOptions right)
        {
            // The reference check also covers both sides being null, so the null checks below only
            // catch one-sided null.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left is null)
            {
                return false;
            }

            if (right is null)
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(ConfigurationOptions left, ConfigurationOptions right)
        {
            return !(left == right);
        }

        public bool Equals(ConfigurationOptions other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (KeepSeatReserved != other.KeepSeatReserved)
            {
                return false;
            }

            // Null dictionaries count as equal only when both are null.
            if (ActiveFeatures == null || other.ActiveFeatures == null)
            {
                return ReferenceEquals(ActiveFeatures, other.ActiveFeatures);
            }

            // Equal counts, plus every key here found in other with the same value, means both
            // hold the same pairs. A missing key and a key mapped to false count as different.
            return ActiveFeatures.Count == other.ActiveFeatures.Count
                && ActiveFeatures.All(x => other.ActiveFeatures.TryGetValue(x.Key, out bool value) && value == x.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ConfigurationOptions);
        }

        public override int GetHashCode()
        {
            // The hash mixes only the flag and the entry count, so options that are equal under
            // Equals always hash alike.
            return (KeepSeatReserved.GetHashCode() * 397) ^ (ActiveFeatures?.Count ?? 0);
        }
    }
}
