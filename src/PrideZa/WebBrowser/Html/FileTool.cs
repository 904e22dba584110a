/*
 * Reports whether a file can't be opened for exclusive read-write access. It tries four times
 * before treating the file as locked.
 */
using System.IO;

namespace PrideZa.WebBrowser.Html
{
	public static class FileTool
	{
		public static bool IsFileLocked(FileInfo file)
		{
			FileStream stream = null;

			for (int i = 3; i >= 0; i--)
			{
				try
				{
					stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
					break;
				}
				catch (IOException)
				{
					if (i == 0)
					{
						return true;
					}
				}
				finally
				{
					if (stream != null)
						i = 0;

					if (stream != null)
						stream.Close();
				}

				// Only the first two failed attempts are followed by a 100 ms pause.
				if (i > 1)
				{
					// Wait until file is released by antivirus
					System.Threading.Thread.Sleep(100);
				}
			}

			return false;
		}
	}
}
