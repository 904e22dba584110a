/*
 * Two cross-section kinds that store only a material number. On each read, Material is resolved by
 * passing MaterialNo to the inherited Get.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace PrideZa.ZennefenLink.BimApi.Library;

internal class CrossSectionByName : IdeaCrossSectionByName
{
	public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);
	
	public int MaterialNo { get; init; }

	public CrossSectionByName(int no) : base(no)
	{
	}
}
internal class CrossSectionByParameters : IdeaCrossSectionByParameters
{
	public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);
	public int MaterialNo { get; init; }

	public CrossSectionByParameters(int no) : base(no)
	{
	}
}
