/*
 * Activities a plugin session reports to the server; NewVersionActivity carries a version string.
 */
namespace PrideZa.PluginSystem.PluginServices;

public abstract class PluginActivity
{
    protected PluginActivity()
    {
    }
}

public class NewVersionActivity : PluginActivity
{
    public string NewVersion { get; }

    public NewVersionActivity(string newVersion)
    {
        NewVersion = newVersion;
    }
}
