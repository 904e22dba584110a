using System;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Handles an error of the application: logs it and tells the user. The message may be a
	/// format filled from argumentsForFormat; the parameters tune the dialog shown.
	/// </summary>
	public interface IErrorHandler
	{
		void Handle(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null);

		void HandleError(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null);

		Task HandleErrorAsync(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null);

		Task HandleExceptionAsync(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null);
	}
}
