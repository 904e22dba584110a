/*
 * Handshake messages: PluginHello carries a plugin's description of itself plus its API version,
 * and PluginHelloBack answers with an API version and an IdeaVersion.
 */
using PrideZa.CheckbotPlugin.Common;

namespace PrideZa.PluginSystem.In.ServerServices.Models;

public class PluginHello
{
    public string DisplayName { get; }
    public string Description { get; }
    public string Author { get; }
    public string Version { get; }
    public string ApiVersion { get; }

    public PluginHello(string displayName, string description, string author, string version, string apiVersion)
    {
        // Display name, version and API version go through Ensure.NotEmpty, while description is
        // not checked and a null author is stored as an empty string.
        Ensure.NotEmpty(displayName, nameof(displayName));
        Ensure.NotEmpty(version, nameof(version));
        Ensure.NotEmpty(apiVersion, nameof(apiVersion));

        DisplayName = displayName;
        Description = description;
        Author = author ?? string.Empty;
        Version = version ?? string.Empty;
        ApiVersion = apiVersion;
    }
}

public class PluginHelloBack
{
    public string ApiVersion { get; }
    public string IdeaVersion { get; }

    public PluginHelloBack(string apiVersion, string ideaVersion)
    {
        ApiVersion = apiVersion;
        IdeaVersion = ideaVersion;
    }
}
