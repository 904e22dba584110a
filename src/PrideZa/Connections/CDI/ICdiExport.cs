/*
 * Asynchronously exports one connection of a source project as CdiPublishData and exposes a
 * project validator.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Public;
using System.Threading.Tasks;

namespace PrideZa.Connections.CDI
{
	public interface ICdiExport
	{
		IIdeaConValidator ProjectValidator { get; }
		Task<CdiPublishData> ExportConnectionAsync(IBlobStorage sourceProject, IConnectionInProject connectionInProject);
	}
}
