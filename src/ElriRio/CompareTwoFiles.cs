using System.Collections.Generic;
using System.IO;

namespace ElriRio
{
	/// <summary>
	/// Compares a test file with a check file and writes the outcome to a log file.
	/// </summary>
	public abstract class CompareTwoFiles
	{
		protected CompareTwoFiles(string tstFile, string chkFile, string logFile)
		{
			TSTFile = tstFile;
			CHKFile = chkFile;
			LogFile = logFile;
		}

		public string TSTFile { get; }

		public string CHKFile { get; }

		public string LogFile { get; }

		public CompareResult Result { get; protected set; }

		public abstract void Run();

		protected virtual bool CompareValue(string value, string value2)
		{
			return string.Equals(value, value2);
		}

		protected void WriteToLog(List<string> lines)
		{
			File.AppendAllLines(LogFile, lines);
		}
	}
}
