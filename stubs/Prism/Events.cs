// Stands in for Prism's event aggregator (Prism.Events): typed publish/subscribe events.
// Subscribers are held by strong references; UIThread delivery posts to the synchronization
// context the aggregator was made on, BackgroundThread delivery runs on the thread pool.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>Names one subscription; disposing it ends the subscription.</summary>
    public sealed class SubscriptionToken : IDisposable
    {
        private Action<SubscriptionToken> _unsubscribe;

        internal SubscriptionToken(Action<SubscriptionToken> unsubscribe) => _unsubscribe = unsubscribe;

        public void Dispose()
        {
            _unsubscribe?.Invoke(this);
            _unsubscribe = null;
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _syncContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = _syncContext };
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        private readonly List<(SubscriptionToken Token, Delegate Action, ThreadOption Thread)> _subscriptions = new List<(SubscriptionToken, Delegate, ThreadOption)>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var token = new SubscriptionToken(t => { lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token == t); });
            lock (_subscriptions) _subscriptions.Add((token, action, threadOption));
            return token;
        }

        protected void InternalPublish(Action<Delegate> invoke)
        {
            (SubscriptionToken Token, Delegate Action, ThreadOption Thread)[] subscriptions;
            lock (_subscriptions) subscriptions = _subscriptions.ToArray();
            foreach (var s in subscriptions)
            {
                Delegate action = s.Action;
                if (s.Thread == ThreadOption.UIThread && SynchronizationContext != null && SynchronizationContext != SynchronizationContext.Current)
                    SynchronizationContext.Post(_ => invoke(action), null);
                else if (s.Thread == ThreadOption.BackgroundThread)
                    Task.Run(() => invoke(action));
                else
                    invoke(action);
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                int index = _subscriptions.FindIndex(s => Equals(s.Action, action));
                if (index >= 0) _subscriptions.RemoveAt(index);
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread, false);

        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => InternalSubscribe(action, threadOption);

        public virtual void Publish() => InternalPublish(a => ((Action)a)());

        public virtual void Unsubscribe(Action subscriber) => InternalUnsubscribe(subscriber);
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => InternalSubscribe(action, threadOption);

        public virtual void Publish(TPayload payload) => InternalPublish(a => ((Action<TPayload>)a)(payload));

        public virtual void Unsubscribe(Action<TPayload> subscriber) => InternalUnsubscribe(subscriber);
    }
}
