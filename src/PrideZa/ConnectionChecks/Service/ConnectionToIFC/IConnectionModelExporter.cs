/*
 * Converts a connection model into a GeometryGym IFC database.
 */
using GeometryGym.Ifc;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC
{
    public interface IConnectionModelExporter
    {
        DatabaseIfc Export(IConnectionModel conenctionModel);
    }
}
