/*
 * Copies the signed-in user's license id, login name and account id into global diagnostics scope
 * tags; null user information passes null for each tag.
 */
using PrideZa.Diagnostics;

namespace PrideZa.License.Auth
{
	internal class DiagnosticsScopeSetter : IDiagnosticsScopeSetter
	{
		public void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation)
		{
			IdeaDiagnostics.SetGlobalScopeTag("idea.license.id", authenticatedUserInformation?.LicenseId);
			IdeaDiagnostics.SetGlobalScopeTag(Constants.IdeaUserLoginSentryTagName, authenticatedUserInformation?.Username);
			IdeaDiagnostics.SetGlobalScopeTag("idea.user.accountid", authenticatedUserInformation?.UserAccountId);
		}
	}
}
