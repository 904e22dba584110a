namespace PrideZa.AppErrorHandler
{
	/// <summary>Look of an error message dialog.</summary>
	public enum MessageDesigns
	{
		Error,
		Warning,
	}
}
