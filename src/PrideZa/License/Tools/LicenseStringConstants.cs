using System;
using System.IO;

namespace PrideZa.License.Tools
{
	/// <summary>Where the licence files are kept: the SyneLin folder of the user's application data.</summary>
	public static class LicenseStringConstants
	{
		private static string SyneLinFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyneLin");

		/// <summary>The SyneLin folder and the path of <paramref name="fileName"/> in it.</summary>
		public static (string folderPath, string filePath) GetSyneLinFolderConfigFilePath(string fileName)
		{
			return (SyneLinFolder, Path.Combine(SyneLinFolder, fileName));
		}

		/// <summary>The folder <paramref name="subfolder"/> of the SyneLin folder and the path of <paramref name="fileName"/> in it.</summary>
		public static (string folderPath, string filePath) GetSyneLinSubfolderConfigFilePath(string subfolder, string fileName)
		{
			var folder = Path.Combine(SyneLinFolder, subfolder);
			return (folder, Path.Combine(folder, fileName));
		}
	}
}
