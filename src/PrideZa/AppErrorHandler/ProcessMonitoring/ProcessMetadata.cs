namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>What is known of a monitored process besides the process itself.</summary>
	public class ProcessMetadata
	{
		/// <summary>Name of the application, as shown to the user.</summary>
		public string ApplicationName { get; set; }
	}
}
