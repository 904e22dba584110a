/*
 * Declares the shared state of an export: the Tekla model it reads from, the open model being
 * built, the current connection data and a position point, plus lookup by type and key.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IExportContext
	{
		global::Tekla.Structures.Model.Model TeklaModel { get; }

		OpenModel OpenModel { get; set; }

		ConnectionData ActualConnectionData { get; set; }

		global::Tekla.Structures.Geometry3d.Point PositionPoint { get; set; }

		object GetTeklaStructureObject(Type type, object no);
	}
}
