using System.ComponentModel;
using System.Runtime.CompilerServices;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Base of the editors of a new or edited cross-section: the original section, its name and
	/// the material chosen; a derived editor writes them back in AplyChanges.
	/// </summary>
	public abstract class NewEditCssVMBase : INotifyPropertyChanged
	{
		private ICrossSection originalCss;
		private string crossSectionName = "";
		private IMaterial material;

		protected NewEditCssVMBase(IMprlManager mprl)
		{
			Mprl = mprl;
		}

		protected NewEditCssVMBase(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
			: this(mprl)
		{
			ContainerStorage = contStorage;
			ProjectLibrary = projLibrary;
			OriginalCss = css;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected IMprlManager Mprl { get; }

		protected IContainerStorage ContainerStorage { get; }

		protected ILibraryController ProjectLibrary { get; }

		/// <summary>The section edited; setting it reloads the editor from it.</summary>
		public ICrossSection OriginalCss
		{
			get => originalCss;
			set
			{
				originalCss = value;
				OriginalCssChanged(value);
				RaisePropertyChanged();
			}
		}

		public string CrossSectionName
		{
			get => crossSectionName;
			set { crossSectionName = value; RaisePropertyChanged(); }
		}

		public IMaterial Material
		{
			get => material;
			set { material = value; RaisePropertyChanged(); }
		}

		/// <summary>Which library items may be chosen as the material.</summary>
		public virtual IMprlFilter MaterialTypeFilter => new MprlFilter { ContainerType = TableContainerType.Material };

		/// <summary>Takes the name of the section (empty without one).</summary>
		protected virtual void OriginalCssChanged(ICrossSection css)
		{
			CrossSectionName = css?.Name ?? "";
		}

		/// <summary>Writes the edited values to the original section; false when they cannot be.</summary>
		public abstract bool AplyChanges();

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
