/*
 * Declares a single operation that registers an exporter under a Type key.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IExportDispatcher
	{
		void AddExporter(Type type, IExporter importer);
	}
}
