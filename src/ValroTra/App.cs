using PrideZa.Store.States;
using Redux;

namespace ValroTra
{
	/// <summary>The ValroTra application: holds the store it creates once at start.</summary>
	public partial class App
	{
		/// <summary>The application's store; null until the module creates it, then the same instance.</summary>
		public static IStore<State> RibbonViewModel { get; set; }
	}
}
