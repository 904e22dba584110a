using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Sent by the status handler when the UI status of a modeler of data <typeparamref name="D"/> changes.</summary>
    public class NavigatorEvent<D> : PubSubEvent<NavigatorEventArg<D>>
    {
    }
}
