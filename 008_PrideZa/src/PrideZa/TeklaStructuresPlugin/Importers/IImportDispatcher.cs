/*
 * Declares a single operation that registers an importer under a Type key.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaStructuresPlugin.Importers;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal interface IImportDispatcher
	{
		void AddImporter(Type type, IImporter importer);

	}
}
