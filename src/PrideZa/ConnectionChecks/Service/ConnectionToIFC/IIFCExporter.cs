/*
 * Converts an object to a STEP entity within an export context; ShouldRecycleObject answers per
 * object whether recycling applies.
 */
using GeometryGym.Ifc;
using GeometryGym.STEP;
using SyneLin.ConnectionService.Model;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC
{
    public interface IIFCExporter
    {
        ISTEPEntity Export(IIFCExportContext ctx, object obj);
        bool ShouldRecycleObject(object obj);
    }
}
