/*
 * Contract for registering an IExporter together with the System.Type it is paired with.
 */
using SyneLin.OpenModel;

#pragma warning disable IDE1006 // Naming Styles
namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    interface IExportDispatcher
    {
        void AddExporter(System.Type type, IExporter importer);
    }
}
