namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>Asks the user whether crash dump collection should be turned on.</summary>
	public interface ICrashDumpActivationPrompt
	{
		bool AskUserToEnableCrashDumps();
	}
}
