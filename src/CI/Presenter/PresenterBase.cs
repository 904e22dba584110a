using CI.GraphicModel;

namespace CI.Presenter
{
	/// <summary>Base of the model presenters: keeps the presenter manager it draws with.</summary>
	public class PresenterBase : IModelPresenter
	{
		readonly IPresenterManager presenterManager;

		public PresenterBase(IPresenterManager presenterManager)
		{
			this.presenterManager = presenterManager;
		}

		public IPresenterManager GetPresenterManager() => presenterManager;
	}
}
