/*
 * View model for the home section. It lists ten modules that open in the web, loads a news feed in
 * the background on first access, and exposes the recent-files list. The constructor subscribes to
 * the RecentFilesManager instance, so any change re-raises RecentFiles on the UI dispatcher.
 * OpenFile opens a recent entry through the main view model; on failure it logs the error and asks
 * the user whether to drop that entry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Threading;
using SyneLin.Controls;
using SyneLin.Common;
using PrideZa.Diagnostics;

namespace PrideZa.ViewModels
{
	internal class HomeSectionViewModel : SectionViewModel
	{
		private IEnumerable<NewsViewModel> news;
		private static IIdeaLogger ideaLogger = IdeaLoggerFactory.CreateLogger(nameof(HomeSectionViewModel));

		private RecentFilesManager recentFileManager;
		private readonly IWebProxy webProxy;

		public HomeSectionViewModel(ViewModel mainViewModel, IWebProxy webProxy) : base (mainViewModel)
		{
			recentFileManager = RecentFilesManager.GetInstance();
			recentFileManager.Changed += OnRecentFilesChanged;
			this.webProxy = webProxy;
		}

		public override IEnumerable<ModuleViewModel> Modules
		{
			get
			{
				return new[]
				{
					new ModuleViewModel(Ids.Module_Home_CON, "exceedance.png", ViewModel.OpenInWeb, Module.Detail),
					new ModuleViewModel(Ids.Module_Home_CBFC, "node-connection.png", ViewModel.OpenInWeb, Module.Connection),
					new ModuleViewModel(Ids.Module_Home_RCS, "rc-section.png", ViewModel.OpenInWeb, Module.Rcs),
					new ModuleViewModel(Ids.Module_Home_RCB, "rc-beam.png", ViewModel.OpenInWeb, Module.Beam),
					new ModuleViewModel(Ids.Module_Home_RCC, "rc-member.png", ViewModel.OpenInWeb, Module.Column),
					new ModuleViewModel(Ids.Module_Home_RCF, "rc-frame.png", ViewModel.OpenInWeb, Module.Frame),
					new ModuleViewModel(Ids.Module_Home_RCSL, "rc-slab.png", ViewModel.OpenInWeb, Module.Slab),
					new ModuleViewModel(Ids.Module_Home_GCSS, "gcss.png", ViewModel.OpenInWeb, Module.Gcss),
					new ModuleViewModel(Ids.Module_Home_CORBIT, "corbel-and-brackets.png", ViewModel.OpenInWeb, Module.Corbel),
					new ModuleViewModel(Ids.Module_Home_BIM, "bim-to-ida-link.png", ViewModel.OpenInWeb, Module.Bim)
				};
			}
		}

		public IEnumerable<NewsViewModel> News
		{
			get
			{
				// The feed is fetched only while news is still null. The first read returns null,
				// and the completed handler later raises News so that bindings read the loaded
				// value.
				if (news == null)
				{
					var url = UpdateProvider.GetNewsFeedUrl();

					System.ComponentModel.BackgroundWorker backgroundWorker1;
					backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
					backgroundWorker1.DoWork +=
						(object sender, System.ComponentModel.DoWorkEventArgs e) =>
						{
							// Runs on a worker thread. If ReadNews throws, BackgroundWorker passes
							// the error to the completed handler and news stays null.
							this.news = UpdateProvider.ReadNews(webProxy, url,
								10, 55, 130);
						};

					backgroundWorker1.RunWorkerCompleted +=
						(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) =>
						{
							// A null result becomes an empty array, so later reads of News do not
							// start another fetch.
							if (this.news == null)
								this.news = new NewsViewModel[0];
							Raise(nameof(News));
						};
					backgroundWorker1.RunWorkerAsync();
				}
				return news;
			}
		}

		public override Product Product
		{
			get { return ViewModels.Product.Home; }
		}

		public IEnumerable<RecentFileRecord> RecentFiles
		{
			get
			{
				// Reads straight from the manager on every access, so raising RecentFiles is
				// enough to refresh the list.
				return recentFileManager.GetRecentFileList;
			}
		}

		internal void OpenFile(RecentFileRecord rfr)
		{
			string fileName = rfr.FileName;
			try
			{
				         // A missing file is turned into an exception so that it takes the same
				         // log-and-prompt path as a failure inside ViewModel.OpenFile.
				         if(!System.IO.File.Exists(fileName))
				         {
                    ideaLogger.LogInfo($"{fileName} does not exist");
                    throw new Exception(string.Format(Res.FileDoesNotExist, fileName));
				         }
				         ViewModel.OpenFile(fileName);
			         } catch (Exception exception)
			         {
                ideaLogger.LogException($"I/O exception during opening project file: '{fileName}'", exception);
                string msg = string.Format(Res.CannotOpenProject, fileName);
                ideaLogger.LogInfo(msg);
                // Answering Yes removes the record from the recent-files manager. Answering No
                // keeps it, and it will fail again on the next attempt.
                if (System.Windows.MessageBox.Show(msg, string.Empty, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
			       {
				         ideaLogger.LogInfo("User selected to remove record from recent files");
				         recentFileManager.Remove(rfr);
				       }
				       else
				       {
				         ideaLogger.LogInfo("User selected NOT to remove record from recent files");
				       }
			       }
		}

		#region event handlers

		protected void OnRecentFilesChanged(object sender, EventArgs arg)
		{
			// Invoke runs the notification on the application dispatcher and waits for it to
			// finish, so bindings update on the UI thread whichever thread raised Changed.
			System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { Raise(nameof(RecentFiles)); }));
		}
		#endregion
	}
}
