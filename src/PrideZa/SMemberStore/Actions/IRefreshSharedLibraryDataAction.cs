using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Marks an action that changes library items (cross-sections) shared with other views.</summary>
	public interface IRefreshSharedLibraryDataAction : IAction
	{
	}
}
