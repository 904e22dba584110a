using System.Collections.Generic;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// A section of the start window: the product it stands for and the module tiles it shows.
	/// </summary>
	internal abstract class SectionViewModel
	{
		public abstract IEnumerable<ModuleViewModel> Modules { get; }

		public abstract Product Product { get; }
	}
}
