/*
 * Shared IFC export state: source model, settable target database and element assembly, and Export
 * turning any object into a STEP entity.
 */
using GeometryGym.Ifc;
using SyneLin.ConnectionService.Model;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC
{
    public interface IIFCExportContext
    {
        IConnectionModel ConnectionModel { get; }
        DatabaseIfc IFCDatabase { get; set; }
        IfcElementAssembly IFCElementAssembly { get; set; }

        GeometryGym.STEP.ISTEPEntity Export(object obj);
    }
}
