/*
 * Base class for report translation lookups that binds one ResourceManager to one culture.
 * GetString fails loudly on an empty key or on a key with no resource, rather than returning null.
 */
using System;
using System.Globalization;
using System.Resources;

namespace PrideZa.Connections.Report.Providers;

/// <summary>
/// Base report resource provider.
/// </summary>
public abstract class ResourceProvider : IResourceProvider
{
    private readonly ResourceManager resourceManager;
    private readonly CultureInfo cultureInfo;

    /// <inheritdoc />
    protected ResourceProvider(CultureInfo cultureInfo, ResourceManager resourceManager)
    {
        this.cultureInfo = cultureInfo;
        this.resourceManager = resourceManager;
    }

    /// <inheritdoc />
    public string GetString(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentException("Key cannot be null or empty", nameof(key));
        }

        // Use the ResourceManager with explicit culture
        var value = resourceManager.GetString(key, cultureInfo);
        
        // A missing key throws MissingManifestResourceException naming the key and culture, so
        // callers such as ColNameHead and ColValHead never receive null text.
        return value ?? throw new MissingManifestResourceException($"Missing resource key '{key}' for culture '{cultureInfo.Name}'");
    }
}
