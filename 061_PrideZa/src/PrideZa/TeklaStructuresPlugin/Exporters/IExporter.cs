/*
 * Contract for an exporter that returns a Tekla structure object for a given no.
 */
using SyneLin.OpenModel;

#pragma warning disable IDE1006 // Naming Styles
namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    interface IExporter
    {
        object GetTeklaStructureObject(object no);
    }
}
