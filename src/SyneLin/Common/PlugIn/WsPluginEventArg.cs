namespace SyneLin.Common.PlugIn
{
    /// <summary>The plug-in whose state changed and its new state.</summary>
    public class WsPluginEventArg
    {
        public enum PluginState
        {
            Activated,
            Deactivated,
        }

        public IPlugIn Plugin { get; set; }

        public PluginState State { get; set; }
    }
}
