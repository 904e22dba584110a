/*
 * Declares one operation that takes an OpenModel and a ConnectionPoint; implementers define its
 * effect.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal interface IConnectionExporter
	{
		void ModelConnection(OpenModel openModel, ConnectionPoint connection);
	}
}
