/*
 * Describes the BIM section: its Product is Bim, and it lists two modules. Each module opens in
 * the web through the shared OpenInWeb command, with its Module value as the parameter.
 */
using System.Collections.Generic;

namespace PrideZa.ViewModels
{
	internal class BimSectionViewModel : SectionViewModel
	{
		public BimSectionViewModel(ViewModel mainViewModel) : base (mainViewModel)
		{
		}

		public override IEnumerable<ModuleViewModel> Modules
		{
			get
			{
				var modules = new List<ModuleViewModel>();
				modules.Add(new ModuleViewModel(Res.Module_Checkbot, "checkbot.png", ViewModel.OpenInWeb, Module.Checkbot));
				modules.Add(new ModuleViewModel(Res.Module_InstallationLink, "bim-to-ida-link.png", ViewModel.OpenInWeb, Module.InstallLink));
				return modules;
			}
		}

		public override Product Product
		{
			get { return ViewModels.Product.Bim; }
		}
	}
}
