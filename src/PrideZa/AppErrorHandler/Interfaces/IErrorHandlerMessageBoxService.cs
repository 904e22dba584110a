namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Shows the message boxes of the error handler.
	/// </summary>
	public interface IErrorHandlerMessageBoxService
	{
	}
}
