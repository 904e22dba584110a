/*
 * A factory that creates commands by Guid and command data by Guid or string id.
 * CreateCommandParameter returns an untyped object built with the given script engine.
 */
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using System;

namespace SyneLin.Connections
{
    public interface IConnectionCommandFactory
    {
		object CreateCommandParameter(IConnectionScriptEngine scriptEngine, object data);

		IConnectionCommand CreateCommand(Guid commandId);

		ConnectionCmdData CreateCommandData(Guid commandId);

		ConnectionCmdData CreateCommandData(string commandId);
	}
}
