using PrideZa.AdvanceSteelBIMApiLinkPlugin;

namespace Singletons
{
	internal abstract partial class BimObjectProvider<T>
	{
		protected ModelClient Client => Model;

		protected ModelClient ModelClient => Model;
	}
}
