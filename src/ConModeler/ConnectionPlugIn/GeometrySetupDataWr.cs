/*
 * Binds GeometrySetupData to UrClientComplex, with the client type fixed to WsPluginConnectionData
 * by the parameterless constructor.
 */
namespace ConModeler.ConnectionPlugIn
{
    using SyneLin.Common;

    public class GeometrySetupDataWr : UrClientComplex<GeometrySetupData>
    {
        public GeometrySetupDataWr() : base(UrClientType.WsPluginConnectionData)
        {
        }
    }
}
