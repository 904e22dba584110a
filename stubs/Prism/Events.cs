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

    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _token = Guid.NewGuid();
        private Action<SubscriptionToken> _unsubscribe;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction) => _unsubscribe = unsubscribeAction;

        public bool Equals(SubscriptionToken other) => other != null && _token == other._token;

        public override bool Equals(object obj) => Equals(obj as SubscriptionToken);

        public override int GetHashCode() => _token.GetHashCode();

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
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected sealed class Subscription
        {
            public SubscriptionToken Token;
            public Delegate Action;
            public ThreadOption ThreadOption;
            public Func<object, bool> Filter;
        }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption, Func<object, bool> filter)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription { Token = new SubscriptionToken(Unsubscribe), Action = action, ThreadOption = threadOption, Filter = filter };
            lock (_subscriptions) _subscriptions.Add(subscription);
            return subscription.Token;
        }

        protected void InternalPublish(object payload, Action<Delegate, object> invoke)
        {
            Subscription[] subscriptions;
            lock (_subscriptions) subscriptions = _subscriptions.ToArray();
            foreach (Subscription s in subscriptions)
            {
                if (s.Filter != null && !s.Filter(payload))
                    continue;
                Delegate action = s.Action;
                switch (s.ThreadOption)
                {
                    case ThreadOption.UIThread when SynchronizationContext != null && SynchronizationContext != SynchronizationContext.Current:
                        SynchronizationContext.Post(_ => invoke(action, payload), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => invoke(action, payload));
                        break;
                    default:
                        invoke(action, payload);
                        break;
                }
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                Subscription found = _subscriptions.FirstOrDefault(s => Equals(s.Action, action));
                if (found != null) _subscriptions.Remove(found);
            }
        }

        protected bool InternalContains(Delegate action)
        {
            lock (_subscriptions) return _subscriptions.Any(s => Equals(s.Action, action));
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token.Equals(token));
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions) return _subscriptions.Any(s => s.Token.Equals(token));
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread, false);

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => InternalSubscribe(action, threadOption, null);

        public virtual void Publish() => InternalPublish(null, (a, _) => ((Action)a)());

        public virtual void Unsubscribe(Action subscriber) => InternalUnsubscribe(subscriber);

        public virtual bool Contains(Action subscriber) => InternalContains(subscriber);
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter) => Subscribe(action, ThreadOption.PublisherThread, false, filter);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
            => InternalSubscribe(action, threadOption, filter == null ? (Func<object, bool>)null : p => filter((TPayload)p));

        public virtual void Publish(TPayload payload) => InternalPublish(payload, (a, p) => ((Action<TPayload>)a)((TPayload)p));

        public virtual void Unsubscribe(Action<TPayload> subscriber) => InternalUnsubscribe(subscriber);

        public virtual bool Contains(Action<TPayload> subscriber) => InternalContains(subscriber);
    }
}
