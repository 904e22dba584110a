using Prism.Events;

namespace SyneLin.Common.PlugIn
{
    /// <summary>Published when a plug-in is activated or deactivated.</summary>
    public class WsPluginEvent : PubSubEvent<WsPluginEventArg>
    {
    }
}
