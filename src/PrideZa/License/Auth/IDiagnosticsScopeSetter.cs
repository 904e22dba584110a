namespace PrideZa.License.Auth
{
	/// <summary>Puts the signed-in user on the diagnostics scope.</summary>
	public interface IDiagnosticsScopeSetter
	{
		void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation);
	}
}
