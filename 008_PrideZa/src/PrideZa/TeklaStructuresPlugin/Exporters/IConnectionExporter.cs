/*
 * Declares a single operation that writes one connection point into an open model.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IConnectionExporter
	{
		void ModelConnection(OpenModel openModel, ConnectionPoint connection);
	}
}
