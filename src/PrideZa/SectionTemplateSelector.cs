/*
 * Picks the data template for a section from the Product value of a ProductViewModel item, using
 * the four template properties set on the selector.
 */
using PrideZa.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa
{
	public class SectionTemplateSelector : DataTemplateSelector
	{
		public SectionTemplateSelector()
		{
		}

		public DataTemplate BimSectionTemplate { get; set; }

		public DataTemplate ConcreteSectionTemplate { get; set; }

		public DataTemplate HomeSectionTemplate { get; set; }

		public DataTemplate SteelSectionTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var product = item as ProductViewModel;
			if (product != null)
			{
				switch (product.Product)
				{
					case Product.Home:
						return HomeSectionTemplate;
					case Product.Concrete:
						return ConcreteSectionTemplate;
					case Product.Steel:
						return SteelSectionTemplate;
					case Product.Bim:
						return BimSectionTemplate;
				}
			}
			// Items that are not a ProductViewModel, or whose Product matches none of the four
			// cases, fall back to the base selector.
			return base.SelectTemplate(item, container);
		}
	}
}
