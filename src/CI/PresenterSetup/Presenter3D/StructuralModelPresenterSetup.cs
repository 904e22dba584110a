using CI.Common;

namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>Setup of the drawing of the structural model: the layer shown and how the structure is shown.</summary>
	public class StructuralModelPresenterSetup : NotifyPropertyChangedImpl
	{
		private VisibleLayers visibleLayers;
		private VisibilityStructureEnum visibilityStructure;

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
