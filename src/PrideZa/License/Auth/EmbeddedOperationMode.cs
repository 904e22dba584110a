namespace PrideZa.License.Auth
{
	/// <summary>How the program runs: on its own, embedded in another program, or started from the launcher.</summary>
	public enum EmbeddedOperationMode
	{
		StandaloneMode,
		EmbeddedMode,
		LauncherMode,
	}
}
