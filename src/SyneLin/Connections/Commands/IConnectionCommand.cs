/*
 * Defines a command that runs against a connection model within a script execution context and
 * returns an untyped result.
 */
namespace SyneLin.Connections.Commands
{
    using SyneLin.Connections.Model;

    public interface IConnectionCommand
    {
        object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model);
    }
}
