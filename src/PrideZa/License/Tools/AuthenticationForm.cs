namespace PrideZa.License.Tools
{
	/// <summary>The V1 licence configuration file (Authentication.xml), read to migrate it to <see cref="SeatConfigurationV2"/>.</summary>
	public class AuthenticationForm
	{
		public bool KeepUserSignedIn { get; set; }

		public Modules Modules { get; set; }
	}
}
