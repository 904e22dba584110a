using System.IO;

namespace PrideZa.FileLocking
{
	/// <summary>
	/// File stream opened for reading and writing that shares the file with no other stream while
	/// it is open.
	/// </summary>
	public class ExclusiveFileStream : FileStream
	{
		public ExclusiveFileStream(string path, FileMode mode, FileOptions options)
			: base(path, mode, FileAccess.ReadWrite, FileShare.None, 4096, options)
		{
		}
	}
}
