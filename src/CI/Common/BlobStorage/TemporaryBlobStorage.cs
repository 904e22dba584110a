using PrideZa.Public;
using System;
using System.IO;

namespace CI.Common.BlobStorage
{
	/// <summary>
	/// Blob storage in a new folder of its own under the system temporary folder; each blob is a
	/// file named by its content id. The folder is made on the first write.
	/// </summary>
	public class TemporaryBlobStorage : IBlobStorage
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public void Write(Stream content, string contentId)
		{
			string path = Path.Combine(folder, contentId);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (FileStream file = File.Create(path))
			{
				content.CopyTo(file);
			}
		}
	}
}
