/*
 * Builds an IConnectionInProject from blob storage, a connection data contract, a connection id
 * and the project working directory.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.ConnectionService;
using SyneLin.WsLib;
using PrideZa.Public;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
	public interface IConnInProjectFactory
	{
		IConnectionInProject Create(IBlobStorage blobStorage, ConDataContract dataContract, int connectionId, string projectWorkingDir);
	}
}
