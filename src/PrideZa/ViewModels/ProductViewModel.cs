/*
 * Holds a product together with the section view model used for it.
 */
namespace PrideZa.ViewModels
{
	internal class ProductViewModel
	{
		public ProductViewModel()
		{

		}

		public Product Product {get;set;}
		public SectionViewModel ViewModel { get; set; }
	}
}
