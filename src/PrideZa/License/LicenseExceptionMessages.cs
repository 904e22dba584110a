namespace PrideZa.License
{
	/// <summary>Messages of the licence exceptions.</summary>
	public static class LicenseExceptionMessages
	{
		public const string ServiceNotAvailableMessage = "The licence service is not available.";

		public const string UnableToFinishSignoutWithRunningProcessesMessage = "Unable to sign out while other programs are running";
	}
}
