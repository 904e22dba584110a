/*
 * Returns the SID string of the Windows account running the current process.
 */
using System.Security.Principal;

namespace PrideZa.License.Tools;

internal class UserInformationGetter : IUserInformationGetter
{
	public string GetCurrentUserSid()
	{
		WindowsIdentity currentUserIdentity = WindowsIdentity.GetCurrent();
		return currentUserIdentity.User!.ToString();
	}
}
