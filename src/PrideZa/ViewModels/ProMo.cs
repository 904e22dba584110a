/*
 * Pairs a product with a module; its text form joins them with a dot, product first.
 */
using MainApi;

namespace PrideZa.ViewModels
{
	internal struct ProMo
	{
		public Module Module;

		public Product Product;

		public ProMo(Product product, Module module)
		{
			Product = product;
			Module = module;
		}

		public override string ToString()
		{
			return $"{Product}.{Module}";
		}
	}
}
