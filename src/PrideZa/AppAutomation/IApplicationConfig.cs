namespace PrideZa.AppAutomation
{
	/// <summary>
	/// How the application was started for automation.
	/// </summary>
	public interface IApplicationConfig
	{
		/// <summary>The port of the gRPC control channel; empty when none is used.</summary>
		string GrpcControlPort { get; }

		/// <summary>The id of the automation client; empty when the application is not automated.</summary>
		string AutomationClientId { get; }

		/// <summary>The project folder the application was started with; empty when none is given.</summary>
		string ProjectDirectory { get; }
	}
}
