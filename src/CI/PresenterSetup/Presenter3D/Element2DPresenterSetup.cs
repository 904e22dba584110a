using CI.Common;
using CI.PresenterSetup.Settings;

namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>Setup of the drawing of 2D elements: the view options it draws with.</summary>
	public class Element2DPresenterSetup : NotifyPropertyChangedImpl
	{
		private IViewSetting viewSettings;

		public IViewSetting ViewSettings
		{
			get { return viewSettings; }
			set
			{
				viewSettings = value;
				NotifyPropertyChanged(nameof(ViewSettings));
			}
		}
	}
}
