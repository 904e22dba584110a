/*
 * Contract for registering an IExporter under a Type key; implementers decide lookup.
 */
using System;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IExportDispatcher
	{
		void AddExporter(Type type, IExporter importer);
	}
}
