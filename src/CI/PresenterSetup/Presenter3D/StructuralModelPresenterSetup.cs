using CI.Common;
using CI.PresenterSetup.Settings;

namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>
	/// Setup of the drawing of the structural model: the layer shown, how the structure is shown,
	/// and the palette and view options it shares with the result presentation.
	/// </summary>
	public class StructuralModelPresenterSetup : NotifyPropertyChangedImpl
	{
		private VisibleLayers visibleLayers;
		private VisibilityStructureEnum visibilityStructure;

		public StructuralModelPresenterSetup(IPaletteSettingItems paletteSettings, IViewSetting viewSettings)
		{
			PaletteSettings = paletteSettings;
			ViewSettings = viewSettings;
		}

		public IPaletteSettingItems PaletteSettings { get; }

		public IViewSetting ViewSettings { get; }

		public VisibleLayers VisibleLayers
		{
			get { return visibleLayers; }
			set
			{
				visibleLayers = value;
				NotifyPropertyChanged(nameof(VisibleLayers));
			}
		}

		public VisibilityStructureEnum VisibilityStructure
		{
			get { return visibilityStructure; }
			set
			{
				visibilityStructure = value;
				NotifyPropertyChanged(nameof(VisibilityStructure));
			}
		}
	}
}
