namespace DRDModeler.Main.Views
{
	using System.Windows;

	/// <summary>
	/// The backstage menu view.
	/// </summary>
	public partial class BackstageMenuView : ResourceDictionary
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BackstageMenuView"/> class.
		/// </summary>
		public BackstageMenuView()
		{
		}
	}
}
