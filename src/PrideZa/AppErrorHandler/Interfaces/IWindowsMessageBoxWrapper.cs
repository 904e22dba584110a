namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Wraps the Windows message box.
	/// </summary>
	public interface IWindowsMessageBoxWrapper
	{
	}
}
