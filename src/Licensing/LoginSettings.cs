/*
 * Defines the contract for login state as settable properties: credentials, connection addresses,
 * login options and status, and the features requested under a license.
 */
using PrideZa.License.Seat;
using System.Collections.ObjectModel;

namespace Licensing
{
	public interface LoginSettings
	{
bool RememberMe {
  get;
  set;
}
bool AutoLogin {
  get;
  set;
}
bool UseProxy {
  get;
  set;
}
bool IsLoggedIn {
  get;
  set;
}
string UserName {
  get;
  set;
}
string Password {
  get;
  set;
}
bool ShowPassword {
  get;
  set;
}
string ServerAddress {
  get;
  set;
}
string ProxyAddress {
  get;
  set;
}
string ErrorMessage {
  get;
  set;
}
string LicenseName {
  get;
  set;
}
/// <summary>
/// ObservableCollection reports added and removed items itself, while replacing the whole
/// collection goes through this setter.
/// </summary>
ObservableCollection<IRequestedFeature> RequestedFeatures {
  get;
  set;
}
	}
}
