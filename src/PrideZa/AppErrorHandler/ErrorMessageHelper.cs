namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// Error message conventions shared by the applications.
	/// </summary>
	public static partial class ErrorMessageHelper
	{
		/// <summary>Exit code of an application that has already reported its unhandled exception to the user.</summary>
		public const int UnhandledExceptionExitCode = 1;
	}
}
