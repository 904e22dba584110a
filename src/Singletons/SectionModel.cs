/*
 * Named cross-section whose material is fetched through Get using MaterialNo on every read.
 */
using PrideZa.BimApi;

namespace Singletons
{
	internal class SectionModel : PrideZa.BimApiLink.BimApi.IdeaCrossSectionByName
	{
		public SectionModel(string name) : base(name)
		{
		}
		public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);
		public string MaterialNo { get; set; }
	}
}
