/*
 * Parametric cross-section that starts with an empty parameter set and fetches its material
 * through Get using MaterialNo on each read.
 */
using PrideZa.BimApi;
using SyneLin.OpenModel.CrossSection;
using System.Collections.Generic;

namespace Singletons
{
	internal class ShapeSection : PrideZa.BimApiLink.BimApi.IdeaCrossSectionByParameters
	{
		public ShapeSection(string name) : base(name)
		{
			Parameters = new HashSet<Parameter>();
		}
		public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);
		public string MaterialNo { get; set; }
	}
}
