/*
 * Declares how a keyed source object is converted into an IIdeaObject.
 */
using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
    internal interface IImporter
    {
        IIdeaObject GetIdeaObject(object no);
    }
}
