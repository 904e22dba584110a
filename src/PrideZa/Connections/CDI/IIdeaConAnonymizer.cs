/*
 * Asynchronously produces an anonymized blob storage for one connection of a project.
 */
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Public;
using System.Threading.Tasks;

namespace PrideZa.Connections.CDI
{
	public interface IIdeaConAnonymizer
	{
		Task<IBlobStorage> AnonymizeAsync(IBlobStorage blobStorage, IConnectionInProject connectionInProject);
	}
}
