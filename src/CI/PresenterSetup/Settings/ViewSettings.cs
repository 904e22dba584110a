using System.Collections.ObjectModel;
using CI.DataModel;

namespace CI.PresenterSetup.Settings
{
	/// <summary>View options of one view: the members drawn highlighted, none at first.</summary>
	public class ViewSettings : IViewSetting
	{
		public ObservableCollection<IModelItem> HighlitedMembers { get; } = new ObservableCollection<IModelItem>();
	}
}
