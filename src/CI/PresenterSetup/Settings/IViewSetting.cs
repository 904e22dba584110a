using System.Collections.ObjectModel;
using CI.DataModel;

namespace CI.PresenterSetup.Settings
{
	/// <summary>View options shared by the presenters of one view: the members drawn highlighted.</summary>
	public interface IViewSetting
	{
		ObservableCollection<IModelItem> HighlitedMembers { get; }
	}
}
