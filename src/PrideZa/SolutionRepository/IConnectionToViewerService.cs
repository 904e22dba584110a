/*
 * Abstraction over the viewer calls: opening a project from its bytes, and inviting users to it by
 * email.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.SolutionRepository;

public interface IConnectionToViewerService
{
	Task<ConnectionToViewerDto> OpenProjectAsync(byte[] project, string userId, bool excludeFromAnalytics, CancellationToken token);

	Task InviteUsersAsync(string projectId, List<string> userEmails, string locale, string userId, CancellationToken token);
}
