namespace CI.Presenter
{
	/// <summary>Helpers for presenters.</summary>
	public static class PresenterExtensions
	{
		/// <summary>Sets the model item the presenter presents.</summary>
		public static void SetModelItem(this IPresenter presenter, CI.DataModel.IModelItem item)
		{
			presenter.DataElement = item;
		}
	}
}
