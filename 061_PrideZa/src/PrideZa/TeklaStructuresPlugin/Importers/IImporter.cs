/*
 * Contract for an importer that returns an IIdeaObject for a given no.
 */
using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
    interface IImporter
    {
        IIdeaObject GetIdeaObject(object no);
    }
}
