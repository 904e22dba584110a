/*
 * Plain data holder for one part of a component-built cross-section: its material, 2D region and
 * phase.
 */
namespace PrideZa.TeklaStructuresPlugin.BimApi.Library
{
    using SyneLin.OpenModel.Geometry2D;
    using PrideZa.BimApi;

    internal class CrossSectionComponent : IIdeaCrossSectionComponent
    {
        public IIdeaMaterial Material { get; set; }

        public Region2D Geometry { get; set; }

        public int Phase { get; set; }
    }
}
