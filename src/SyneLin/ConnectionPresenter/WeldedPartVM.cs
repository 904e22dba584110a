using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A part (plate) joined by a weld, shown in the 3D scene; a selected part is highlighted.
	/// </summary>
	public class WeldedPartVM : ElementBase
	{
		private IPlate part;

		private bool isSelected;

		/// <summary>The welded part.</summary>
		public IPlate Part
		{
			get => part;
			set
			{
				part = value;
				OnPropertyChanged(nameof(Part));
			}
		}

		/// <summary>True highlights the part.</summary>
		public bool IsSelected
		{
			get => isSelected;
			set
			{
				isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}
	}
}
