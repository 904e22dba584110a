/*
 * Declares an importer that returns an IIdeaObject for an untyped key.
 */
using PrideZa.TeklaStructuresPlugin.Importers;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal interface IImporter
	{
		PrideZa.BimApi.IIdeaObject GetIdeaObject(object no);
	}
}
