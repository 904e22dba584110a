using PrideZa.Diagnostics;
using PrideZa.License.Auth;

namespace Licensing {

  /// <summary>
  /// Class to set diagnostics scope tags to all sentry messages.
  /// </summary>
  internal class DiagnosticsScopeSetter : IDiagnosticsScopeSetter
  {

    /// <summary>
    /// Sets diagnostics scope tags to all sentry messages.
    /// </summary>
    public void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation)
		{
            // A null user sets all three tags to null, which clears them when no one is signed in.
            // Each tag is set separately, so all three must stay in step.
            IdeaDiag.SetTag(MessageCatalog.GetString(17006), authenticatedUserInformation != null ? authenticatedUserInformation.license_number : null);
            // The login tag takes its value from the email address field.
            IdeaDiag.SetTag(Constants.IdeaUserLoginSentryTagName, authenticatedUserInformation != null ? authenticatedUserInformation.emailaddress : null);
            IdeaDiag.SetTag(MessageCatalog.GetString(17037), authenticatedUserInformation != null ? authenticatedUserInformation.hardware_key : null);
        }
  }
}
