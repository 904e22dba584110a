/*
 * Declares import contracts that mirror the export side. Importers are registered by Type, and
 * importers and the context return an IIdeaObject for an identifier. The context also reports its
 * base unit system.
 */
using System;

using Tekla.Structures.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Reinforcement;
using PrideZa.BimApi;
using Tekla.Structures.Geometry3d;
using TSM = Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal interface IImportDispatcher
	{
		void AddImporter(Type type, IImporter importer);
	}

	internal interface IImportContext
	{
		IIdeaObject GetIdeaObject(Type type, object no);
		UnitsSystem BaseUnit { get;}  
	}

	internal enum UnitsSystem 
	{
		/// <summary>
		/// The values start at 1, so default(UnitsSystem), which is 0, matches neither English nor
		/// Metric.
		/// </summary>
		English=1,
		Metric=2
	}

	internal interface IImporter
	{
		IIdeaObject GetIdeaObject(object no);
    }

}
