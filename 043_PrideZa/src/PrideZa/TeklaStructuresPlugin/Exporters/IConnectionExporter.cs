/*
 * Declares the export contracts: exporters registered by Type on a dispatcher, and a context that
 * carries the Tekla model, the OpenModel being built and the current connection's data and
 * position.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.TeklaStructuresPlugin.Exporters;

internal interface IConnectionExporter
{
	void ModelConnection(OpenModel openModel,ConnectionPoint connection);
}

internal interface IExportContext
{
	global::Tekla.Structures.Model.Model TeklaModel { get; }
	OpenModel OpenModel { get; set; }
	/// <summary>
	/// Unlike IExporter.GetTeklaStructureObject, this also takes the Type of the object to look up.
	/// </summary>
	object GetTeklaStructureObject(Type type, object no);
	ConnectionData ActualConnectionData { get; set; }
	global::Tekla.Structures.Geometry3d.Point PositionPoint { get; set; }
}

internal interface IExportDispatcher
{
	void AddExporter(Type type, IExporter importer);
}

internal interface IExporter
{
	object GetTeklaStructureObject(object no);
}
