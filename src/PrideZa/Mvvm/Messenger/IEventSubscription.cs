using System;
using System.Windows.Threading;
using Prism.Events;

namespace PrideZa.Mvvm.Messenger
{
    /// <summary>
    /// Chooses the thread a subscriber's handler runs on when an event is published. Only
    /// PublisherThread blocks the publisher until handlers finish.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>
        /// Default option.
        /// <para>
        /// Event will be handled on the same thread it was published. 
        /// Event subscribers will be blocking the publisher thread while executing. 
        /// If you have slow operations, please consider running them in a background thread
        /// </para>
        /// </summary>
        PublisherThread,

        /// <summary>
        /// Event will be sent to an STA compliant thread.
        /// <para>
        /// It's recommended that you use the CAB's <see cref="Dispatcher"/> to post any items that need to be handled on the same UI thread.
        /// However, you could also use this thread option for any method handlers that don't posting to the UI thread.
        /// The event subscriber will not block the publisher thread.
        /// </para>
        /// </summary>
        UiThread,

        /// <summary>
        /// Event handler will be executed asynchronously on new thread from ThreadPool
        /// </summary>
        AsyncBackgroundThread
    };

    /// <summary>
    /// The token identifies this subscription. GetExecutionStrategy returns the action invoked with
    /// an object array of arguments.
    /// </summary>
    public interface IEventSubscription
    {
        /// <summary>
        /// Subscription token
        /// </summary>
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// Execution strategy
        /// </summary>
        /// <returns></returns>
        Action<object[]> GetExecutionStrategy();
    }
}
