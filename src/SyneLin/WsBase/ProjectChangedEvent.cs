using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Sent when another project (view model of type <typeparamref name="VM"/>) becomes current.</summary>
    public class ProjectChangedEvent<VM> : PubSubEvent<ProjectChangedEventArg<VM>>
    {
    }
}
