/*
 * Declares an exporter that returns a Tekla Structures object for a given untyped key.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IExporter
	{

		object GetTeklaStructureObject(object no);
	}
}
