/*
 * Exports a connection model to IFC, returned as a Stream.
 */
using SyneLin.Connections.Model;
using System.IO;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC
{
	public interface IConnectionToIFC
	{
		Stream Export(IConnectionModel connectionModel);
	}
}
