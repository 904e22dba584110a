using System;
using CI.DataModel;
using CI.GraphicModel;

namespace CI.Presenter
{
	/// <summary>
	/// Finds the presenter of each model item of a 3D scene, and holds the scene and its layers.
	/// </summary>
	public interface IPresenterManager
	{
		void AddPresenter(Type type, Lazy<IPresenter> presenter);

		/// <summary>The presenter of the item (null when the item has none).</summary>
		IPresenter GetPresenter(IModelItem dataElement);

		IScene3D GetScene();

		ILayer GetLayer(IModelItem dataElement);
	}
}
