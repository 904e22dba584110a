/*
 * Contract for creating a connection script engine from an execution context and a connection
 * model.
 */
using SyneLin.Connections;

namespace SyneLin.ConnectionBuilder
{
	public interface IScriptEngineFactory
	{
		IConnectionScriptEngine CreateScriptEngine(IScriptExecutionContext context, Connections.Model.IConnectionModel connectionModel);
	}
}
