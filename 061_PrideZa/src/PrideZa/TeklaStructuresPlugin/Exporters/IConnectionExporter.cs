/*
 * Contract for exporters that take one connection point and work it into a given OpenModel.
 */
using SyneLin.OpenModel;

#pragma warning disable IDE1006 // Naming Styles
namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    interface IConnectionExporter
    {
        void ModelConnection(OpenModel openModel, SyneLin.OpenModel.Connection.ConnectionPoint connection);
    }
}
