/*
 * Gives access to a connection project, its blob storage and temp directory, and saves or opens
 * connection files and result files.
 */
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Public;

namespace PrideZa.ConnectionChecks.Service
{
	public interface IConnectionCheckService
	{
		string TempDir { get; }
		IBlobStorage ProjectBlobStorage { get; }
		IConnectionProject ConnectionProject { get; }
		void SaveToIdeaCon(string ideaConFileName);

		void SaveResultToFile(string ideaResultFile, bool disablePassword = false);

		void OpenFile(string ideaConFileName);
	}
}
