using System;
using System.IO;
using GALVENO.Services.Common;
using PrideZa;

namespace SyneLin
{
	/// <summary>An open project of the application: its files and data.</summary>
	public interface IIdeaProject : IDisposable
	{
		/// <summary>The data of the project handed to the services.</summary>
		IServiceInputParam ServiceInputParam { get; }

		bool DeleteTempDirOnClose { get; set; }

		/// <summary>True when the project was read from a project file of the application.</summary>
		bool IsFromIdeaFile { get; }

		string ProjectPath { get; }

		/// <summary>Where the files of the project lie.</summary>
		ProjectLocationInfo ProjectLocation { get; }

		ProjectInfo ProjectInfo { get; }

		event EventHandler ProjectClosing;

		string New(string templateName);

		IServiceInputParam Open(string filepath, string templateName, bool isBimFile);

		void ExtractProjectToDir(string fileSrcName, string dirPath, bool isFileName);

		IServiceInputParam OpenProjectFromDir(string dirPath, ILibEntityRepository repository, Stream stream, bool ade);

		void SaveAs(string filepath);

		void Save();

		void Close();

		void CommitChanges();

		void UpdateResult(IServiceInputParam inputParams);

		void DeleteCheckResults();
	}
}
