/*
 * Keeps a current state and pushes each new state to observers held only through weak references.
 * Subscribe wraps an observer in a Subscription, which it also returns as the disposable handle.
 * Derived types call UpdateState, which ignores the same reference, stores the state, then
 * notifies subscribers in list order and removes any whose observer was collected or disposed.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Core
{
    internal class AbstractWeakStore<TState>
    {
        public TState State { get; protected set; }

        protected List<Subscription> Subscriptions { get; } = new List<Subscription>();

        public IDisposable Subscribe(IObserver<TState> observer)
        {
            var subscription = new Subscription(observer);
            Subscriptions.Add(subscription);
            return subscription;
        }


        protected virtual void UpdateState(TState state)
        {
            if (ReferenceEquals(state, State))
            {
                return;
            }

            State = state;

            for (var i = 0; i < Subscriptions.Count; i++)
            {
                if (Subscriptions[i].TryNotify(state) == false)
                {
                    Subscriptions.RemoveAt(i);
                    // Steps back so the entry that RemoveAt shifted into slot i is still visited.
                    i--;
                }
            }
        }

        protected sealed class Subscription : IDisposable
        {
            private readonly WeakReference<IObserver<TState>> _weakObserver;

            public Subscription(IObserver<TState> observer)
            {
                _weakObserver = new WeakReference<IObserver<TState>>(observer);
            }

            public void Dispose()
            {
                // Clearing the target makes the next UpdateState drop this subscription.
                _weakObserver.SetTarget(null);
            }

            public bool TryNotify(TState state)
            {
                if (_weakObserver.TryGetTarget(out var observer))
                {
                    observer.OnNext(state);
                    return true;
                }

                return false;
            }
        }
    }
}
