namespace PrideZa.Diagnostics
{
	/// <summary>
	/// Adds attachments (files, data) to a log entry; loggers take an action on it with a message.
	/// </summary>
	public interface IIdeaAttachmentAppender
	{
	}
}
