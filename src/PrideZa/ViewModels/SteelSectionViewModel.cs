/*
 * Describes the steel section: it reports the steel product and supplies five module entries.
 * Three are built from this view model and a module value; the FEM and reports entries take the
 * main view model and a web address instead.
 */
using CAD_INTEGRATIONS.Resources;
using MainApi;
using System.Collections.Generic;

namespace PrideZa.ViewModels
{
	internal class SteelSectionViewModel : SectionViewModel
	{
		private const string ConnectionViewerUrl = "https://viewer.vendor.example";

		private const string ConnectionLibraryUrl = "https://connectionlibrary.vendor.example";

		public SteelSectionViewModel(ViewModel mainViewModel)
			: base(mainViewModel)
		{
		}

		/// <summary>
		/// Each read builds a fresh array of new entries, so two enumerations yield distinct
		/// instances.
		/// </summary>
		public override IEnumerable<ModuleViewModel> Modules => new ModuleViewModel[5]
		{
			new ModuleViewModel(MainMenuResources.ConnectionName, MainMenuResources.ConnectionHeader, this, Module.Connection),
			new ModuleViewModel(MainMenuResources.Member, MainMenuResources.MemberHeader, this, Module.Member),
			new ModuleViewModel(MainMenuResources.Checkbot, MainMenuResources.CheckBotHeader, this, Module.Checkbot),
			new ModuleViewModel(MainMenuResources.Fem, MainMenuResources.FemHeader, base.MainViewModel, ConnectionViewerUrl),
			new ModuleViewModel(MainMenuResources.Reports, MainMenuResources.ReportHeader, base.MainViewModel, ConnectionLibraryUrl)
		};

		public override Product Product => Product.Steel;
	}
}
