namespace SyneLin.Logging
{
	/// <summary>What a logger of <see cref="LoggerService"/> is made for.</summary>
	public class LoggerSettings
	{
		public LoggerSettings(LogCategories category)
		{
			Category = category;
		}

		public LogCategories Category { get; }
	}
}
