namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A message for the status bar and how long it stays there.
	/// </summary>
	public class StatusMessagePayload
	{
		public StatusMessagePayload(string message, int duration)
		{
			Message = message;
			Duration = duration;
		}

		/// <summary>The text shown in the status bar.</summary>
		public string Message { get; }

		/// <summary>How long the message is shown, in seconds.</summary>
		public int Duration { get; }
	}
}
