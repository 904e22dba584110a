/*
 * Declares the export contracts. A dispatcher registers exporters keyed by Type, and each exporter
 * maps an identifier to a Tekla object. The context exposes the Tekla model, the OpenModel, the
 * current connection data and a position point, and also does lookups by Type plus identifier.
 */
using PrideZa.TeklaStructuresPlugin.Importers;
using System;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Reinforcement;
using SyneLin.OpenModel.Result;
using Tekla.Structures.Filtering.Categories;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IExportDispatcher
	{
		void AddExporter(Type type, IExporter importer);
	}

	internal interface IExportContext
	{
		global::Tekla.Structures.Model.Model TeklaModel { get;}
		/// <summary>
		/// Has a setter, unlike TeklaModel, so the OpenModel, the connection data and the position
		/// can be replaced while an export runs.
		/// </summary>
		OpenModel OpenModel { get; set;}
		ConnectionData ActualConnectionData { get; set; }
		global::Tekla.Structures.Geometry3d.Point PositionPoint { get; set; }

		object GetTeklaStructureObject(Type type, object no);
	}

    internal interface IExporter
	{
		object GetTeklaStructureObject(object no);
	}

	internal interface IConnectionExporter
	{
		void ModelConnection(OpenModel openModel, ConnectionPoint connection);

	}
}
