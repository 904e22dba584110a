/*
 * Adapts a MainViewController to the IIdeaProject and IDisposable contracts so that code expecting
 * a project object can work with the main view. Of all the members, Save and ProjectPath are the
 * ones that read the controller held in mController; both forward straight to it. No other state
 * is kept, so this object adds no caching or ordering rules of its own.
 */
using System;
using System.IO;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using SyneLin;
using PrideZa;

namespace App
{
	internal class MainViewIdeaProject : IIdeaProject, IDisposable
	{
		MainViewController mController;

		/// <summary>
		/// Stores the controller without a null check, so a null controller surfaces only later, as
		/// a NullReferenceException from Save or ProjectPath.
		/// </summary>
		internal MainViewIdeaProject(MainViewController controller)
		{
			mController = controller;
		}


		IServiceInputParam IIdeaProject.ServiceInputParam => throw new NotImplementedException();

		bool IIdeaProject.DeleteTempDirOnClose
		{
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}

		bool IIdeaProject.IsFromIdeaFile => throw new NotImplementedException();

		string IIdeaProject.New(string templateName)
		{
			throw new NotImplementedException();
		}

		IServiceInputParam IIdeaProject.Open(string filepath, string templateName, bool isBimFile)
		{
			throw new NotImplementedException();
		}

		void IIdeaProject.ExtractProjectToDir(string fileSrcName, string dirPath, bool isFileName)
		{
			throw new NotImplementedException();
		}

		IServiceInputParam IIdeaProject.OpenProjectFromDir(string dirPath, ILibEntityRepository repository, Stream stream, bool ade)
		{
			throw new NotImplementedException();
		}

		void IIdeaProject.SaveAs(string filepath)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Saving is delegated entirely to the controller, so what is written and where is decided
		/// there.
		/// </summary>
		void IIdeaProject.Save()
		{
			mController.Save();
		}

		void IIdeaProject.Close()
		{
			throw new NotImplementedException();
		}

		void IIdeaProject.CommitChanges()
		{
			throw new NotImplementedException();
		}

		void IIdeaProject.UpdateResult(IServiceInputParam inputParams)
		{
			throw new NotImplementedException();
		}

		void IIdeaProject.DeleteCheckResults()
		{
			throw new NotImplementedException();
		}

		event EventHandler IIdeaProject.ProjectClosing
		{
			add => throw new NotImplementedException();
			remove => throw new NotImplementedException();
		}

		/// <summary>
		/// Read from the controller on every access rather than cached, so it follows any later
		/// change to the controller's Path.
		/// </summary>
		string IIdeaProject.ProjectPath => mController.Path;

		public string ProjectName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ILibEntityRepository LibraryEntityRepository { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ProjectLocationInfo ProjectLocation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ProjectInfo ProjectInfo { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool IsReadOnly => throw new NotImplementedException();

		/// <summary>
		/// Does nothing, and in particular does not dispose the controller, which stays usable
		/// after this adapter is disposed.
		/// </summary>
		void IDisposable.Dispose()
		{
			
		}

		public void CreateFromStream(Stream projectStream, string projWorkingDir = null)
		{
			throw new NotImplementedException();
		}

		public PrideZa.Public.IBlobStorageProvider GetBlobStorageProvider(string blobStorageDataType)
		{
			throw new NotImplementedException();
		}
	}
}
