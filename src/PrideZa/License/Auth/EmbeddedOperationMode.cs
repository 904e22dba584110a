namespace PrideZa.License.Auth
{
	/// <summary>How the program runs: on its own, embedded in another program, started from the launcher, or run for a calculation.</summary>
	public enum EmbeddedOperationMode
	{
		StandaloneMode,
		EmbeddedMode,
		LauncherMode,
		Calculation,
	}
}
