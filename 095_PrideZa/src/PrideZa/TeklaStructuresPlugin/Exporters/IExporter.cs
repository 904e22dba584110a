/*
 * Declares how a Tekla object is fetched by a key value.
 */
namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal interface IExporter
    {
        object GetTeklaStructureObject(object no);
    }
}
