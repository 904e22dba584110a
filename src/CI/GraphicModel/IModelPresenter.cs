using CI.Presenter;

namespace CI.GraphicModel
{
	/// <summary>A presenter of a whole data model in a 3D scene.</summary>
	public interface IModelPresenter
	{
		/// <summary>The manager holding the scene and the item presenters.</summary>
		IPresenterManager GetPresenterManager();
	}
}
