/*
 * Names the connection parts forming a dissipative zone, with their design values in Setting and
 * the common operation header.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
    public interface IDissipativeZoneParam
    {
        int OperationId { get; }
        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }
        IEnumerable<IConnectionPart> DissipativeParts { get; }
        IDissipativeZoneDesignValues Setting { get; }
    }
}
