/*
 * Read-only inputs pairing one Temperature value with a sequence of connection parts, plus the
 * usual operation id, imported flag, name and active flag.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Model;

    public interface ITemperatureParam
    {
        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        double Temperature { get; }

        IEnumerable<IConnectionPart> TemperatureParts { get; }
    }
}
