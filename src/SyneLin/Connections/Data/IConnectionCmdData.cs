/*
 * Common identity of command data: operation id, name and imported flag, all readable and
 * writable.
 */
namespace SyneLin.Connections.Data
{
    public interface IConnectionCmdData
    {
        int OperationId { get; set; }

        string Name { get; set; }

        bool Imported { get; set;  }
    }
}
