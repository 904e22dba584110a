/*
 * Contract for registering an IImporter under a Type key; implementers decide lookup.
 */
using System;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal interface IImportDispatcher
	{
		void AddImporter(Type type, IImporter importer);
	}
}
