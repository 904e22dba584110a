/*
 * Makes scratch folders under a fixed folder in local application data; the static constructor
 * creates that base folder before any call runs.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace SyneLin.WsBase.Utils
{
	public static class TempDirTools
	{
		static string myAppWorkingDir;
		private const string SyneLinTempDirName = "SyneLin";
		private const string WsTempDirName = "TempWS";

		static TempDirTools()
		{
			myAppWorkingDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SyneLinTempDirName, WsTempDirName);
			if (!Directory.Exists(myAppWorkingDir))
				Directory.CreateDirectory(myAppWorkingDir);
		}

		public static string CreateProjectWorkingDir(string projectFile = null)
		{
			string name = null;
			if (!string.IsNullOrEmpty(projectFile))
				name = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(projectFile), Guid.NewGuid().ToString().Substring(24));
			else
				name = Guid.NewGuid().ToString();
			string dir = Path.Combine(myAppWorkingDir, name);
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
