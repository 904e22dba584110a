/*
 * Contract for registering an IImporter together with the System.Type it is paired with.
 */
using SyneLin.OpenModel;

#pragma warning disable IDE1006 // Naming Styles
namespace PrideZa.TeklaStructuresPlugin.Importers
{
    interface IImportDispatcher
    {
        void AddImporter(System.Type type, IImporter importer);

    }
}
