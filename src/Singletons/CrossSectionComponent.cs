/*
 * Plain settable data holder for one cross-section component: its material, region geometry and
 * phase.
 */
using PrideZa.BimApi;
using SyneLin.OpenModel.Geometry2D;

namespace Singletons
{
	internal class CrossSectionComponent : IIdeaCrossSectionComponent
	{
		public IIdeaMaterial Material { get; set; }
		public Region2D Geometry { get; set; }
		public int Phase { get; set; }
	}
}
