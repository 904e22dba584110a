using Prism.Events;

namespace PrideZa.Mvvm.Messenger
{
    /// <summary>
    /// Defines the interface for an Event Aggregator
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gets an instance of an event type.
        /// </summary>
        /// <typeparam name="TEventType">The type of event to get.</typeparam>
        /// <returns></returns>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
