using System.IO;

namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Adds files to the report of an error.
	/// </summary>
	public interface ILogAttachmentAppender
	{
		void AppendAttachment(string fileName, string contentType, Stream content);
	}
}
