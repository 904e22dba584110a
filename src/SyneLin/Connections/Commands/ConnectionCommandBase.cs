/*
 * Abstract connection command whose script-engine overload refuses to run by default, so
 * subclasses must implement the execution-context overload.
 */
using System;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Base class for connection command
    /// </summary>
    public abstract class ConnectionCommandBase : IConnectionCommand
    {
        /// <summary>
        /// Unless a subclass overrides this, any call throws InvalidOperationException.
        /// </summary>
        public virtual object ExecuteCommand(IConnectionScriptEngine scriptEngine, object param, Model.IConnectionModel model)
        {
            throw new InvalidOperationException("Connection needs to be opened first.");
        }

        public abstract object ExecuteCommand(IScriptExecutionContext context, object param, Model.IConnectionModel model);
    }
}
