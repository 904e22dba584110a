using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Pipe to a service: calls methods of a service contract T by name on a working instance, the
    /// answer coming back through the callback.
    /// </summary>
    public interface IWsPipe
    {
        /// <summary>The service behind the pipe; null when there is none.</summary>
        object GetService();

        void Invoke<T>(string instance, string method, object[] parameters, Action callback) where T : class;

        void Invoke<T, R>(string instance, string method, object[] parameters, Action<R> callback) where T : class;

        /// <summary>Resolves the contract T and hands it to the action.</summary>
        void DoWithResolvedInterface<T>(Action<T> action) where T : class;
    }
}
