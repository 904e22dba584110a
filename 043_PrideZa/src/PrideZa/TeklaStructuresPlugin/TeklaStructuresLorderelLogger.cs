using PrideZa.Plugin;

namespace PrideZa.TeklaStructuresPlugin {

/// <summary>
/// Holds one logger shared across the plugin.
/// </summary>
public static class TeklaStructuresLorderelLogger {

    #region Static initialization

    /// <summary>
    /// Runs on first use of the class, so GetLogger never returns null unless Init is later given
    /// null.
    /// </summary>
    static TeklaStructuresLorderelLogger() {
        Init(new App.Holders.PluginLogger());
    }

    /// <summary>
    /// Logger is used during logging actions in the plugin
    /// </summary>
    private static IPluginLogger Logger { get; set; } = null;

    /// <summary>
    /// Sets the logger used by this plugin
    /// </summary>
    public static void Init(IPluginLogger logger) {
        Logger = logger;
    }

    /// <summary>
    /// Returns logger used for this plugin
    /// </summary>
    public static IPluginLogger GetLogger() {
        return Logger;
    }

    #endregion
}
}
