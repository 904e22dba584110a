using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Chooses the title and the design of an error message by its severity.
	/// </summary>
	public interface ISeveritySelector
	{
		string GetDefaultDialogTitle(LogLevel presentationSeverity);

		MessageDesigns GetMessageDesign(LogLevel presentationSeverity);
	}
}
