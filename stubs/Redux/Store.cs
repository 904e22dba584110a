// Stands in for the Redux store library: one state, changed only by dispatching actions through
// the reducer; observers get the current state when they subscribe and every new state after.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Redux
{
    /// <summary>Marks an action the reducer handles.</summary>
    public interface IAction
    {
    }

    public delegate TState Reducer<TState>(TState previousState, IAction action);

    public delegate IAction Dispatcher(IAction action);

    /// <summary>An action creator that dispatches over time and may read the state in between.</summary>
    public delegate Task AsyncActionsCreator<TState>(Dispatcher dispatcher, Func<TState> getState);

    public interface IStore<TState> : IObservable<TState>
    {
        IAction Dispatch(IAction action);

        TState GetState();
    }

    public class Store<TState> : IStore<TState>
    {
        private readonly object _syncRoot = new object();
        private readonly Reducer<TState> _reducer;
        private readonly List<IObserver<TState>> _observers = new List<IObserver<TState>>();
        private TState _lastState;

        public Store(Reducer<TState> reducer, TState initialState = default)
        {
            _reducer = reducer ?? throw new ArgumentNullException(nameof(reducer));
            _lastState = initialState;
        }

        public IAction Dispatch(IAction action)
        {
            TState state;
            IObserver<TState>[] observers;
            lock (_syncRoot)
            {
                _lastState = _reducer(_lastState, action);
                state = _lastState;
                observers = _observers.ToArray();
            }
            foreach (IObserver<TState> observer in observers)
                observer.OnNext(state);
            return action;
        }

        public TState GetState()
        {
            lock (_syncRoot) return _lastState;
        }

        public IDisposable Subscribe(IObserver<TState> observer)
        {
            if (observer == null) throw new ArgumentNullException(nameof(observer));
            TState state;
            lock (_syncRoot)
            {
                _observers.Add(observer);
                state = _lastState;
            }
            observer.OnNext(state);
            return new Subscription(() => { lock (_syncRoot) _observers.Remove(observer); });
        }

        private sealed class Subscription : IDisposable
        {
            private Action _dispose;

            public Subscription(Action dispose) => _dispose = dispose;

            public void Dispose()
            {
                _dispose?.Invoke();
                _dispose = null;
            }
        }
    }

    public static class StoreExtensions
    {
        /// <summary>Runs an async action creator against the store.</summary>
        public static Task Dispatch<TState>(this IStore<TState> store, AsyncActionsCreator<TState> actionsCreator)
            => actionsCreator(store.Dispatch, store.GetState);
    }
}
