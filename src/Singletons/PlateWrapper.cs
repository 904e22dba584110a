using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApi.CrossSection;
using PrideZa.BimApiLink.LinkerHelpers;

namespace Singletons
{
    internal class PlateWrapper : PrideZa.BimApiLink.BimApi.IdeaNegativePlate, IPlateRecord, IIdeaPlate

    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "PlateWrapper" /> class.
        /// </summary>
        /// <param name = "source">The source.</param>
        public PlateWrapper(string source) : base(source)
        {
            // Every plate starts with member placement set to Any. Change the property after
            // construction to restrict where it may be placed.
            SetProperty(IdeaPropertyKeys.MemberPlacementPropertyKey, PlacementOptions.Any);
            No = source;
        }

        /// <summary>
        ///   Gets the name of the component.
        /// </summary>
        /// <value>
        ///   The name.
        /// </value>
        public override string Name { get; set; }

        /// <summary>
        /// Gets the material.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);

        /// <summary>
        /// Material is looked up by this key on every read, so updating it changes the material
        /// returned.
        /// </summary>
        public string MaterialNo { get; set; }

        public new string No { get; }

        /// <summary>
        /// Origin is not stored; it is resolved from OriginNo each time it is read.
        /// </summary>
        public override IIdeaNode Origin => Get<IIdeaNode>(OriginNo);

        public string OriginNo { get; set; }
    }
}
