/*
 * Describes the concrete section, which reports Product.Concrete and offers five modules. Each
 * ModuleViewModel pairs a resource name and an image file with the OpenInWeb command, whose
 * parameter is the Module value.
 */
using System.Collections.Generic;

namespace PrideZa.ViewModels
{
	internal class ConcreteSectionViewModel : SectionViewModel
	{
		public ConcreteSectionViewModel(ViewModel mainViewModel) : base (mainViewModel)
		{
		}

		public override IEnumerable<ModuleViewModel> Modules
		{
			get
			{
				// A new array is built on every read, so each read gets fresh module objects.
				return new[]
				{
					new ModuleViewModel(Res.Module_Detail, "cs-detail.png", ViewModel.OpenInWeb, Module.Detail),
					new ModuleViewModel(Res.Module_RCS, "rc-section.png", ViewModel.OpenInWeb, Module.Rcs),
					new ModuleViewModel(Res.Module_Beam, "rc-beam.png", ViewModel.OpenInWeb, Module.Beam),
					new ModuleViewModel(Res.Module_Member, "rc-member.png", ViewModel.OpenInWeb, Module.Member),
					new ModuleViewModel(Res.Module_Checkbot, "checkbot.png", ViewModel.OpenInWeb, Module.Checkbot)
				};
			}
		}

		public override Product Product
		{
			get { return ViewModels.Product.Concrete; }
		}
	}
}
