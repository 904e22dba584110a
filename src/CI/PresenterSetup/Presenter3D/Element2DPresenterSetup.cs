using CI.Common;
using CI.DataModel;
using CI.PresenterSetup.Settings;

namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>
	/// Setup of the drawing of 2D elements: the view options and palette it draws with, and the
	/// container storage of the structural model whose elements it draws.
	/// </summary>
	public class Element2DPresenterSetup : NotifyPropertyChangedImpl
	{
		private IViewSetting viewSettings;
		private IPaletteSettingItems paletteSettings;
		private IContainerStorage contStorage;

		public IViewSetting ViewSettings
		{
			get { return viewSettings; }
			set
			{
				viewSettings = value;
				NotifyPropertyChanged(nameof(ViewSettings));
			}
		}

		public IPaletteSettingItems PaletteSettings
		{
			get { return paletteSettings; }
			set
			{
				paletteSettings = value;
				NotifyPropertyChanged(nameof(PaletteSettings));
			}
		}

		public IContainerStorage ContStorage
		{
			get { return contStorage; }
			set
			{
				contStorage = value;
				NotifyPropertyChanged(nameof(ContStorage));
			}
		}
	}
}
