/*
 * Holds a cross-section together with per-part information, each entry keyed by an integer part
 * number. Both values can be read and replaced freely, with no checks between them.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using CI.DataModel;
    using GALVENO.StructModel.Libraries.CrossSection;
    using System;
    using System.Collections.Generic;

    [Obsolete]
    internal class ConstructionStageCrossSection : ElementBase, IConstructionStageCrossSection, CI.DataModel.IModelItem, IComparable
    {
        private ICrossSection crossSection = null;
        /// <summary>
        /// Starts as an empty dictionary so parts can be added at once. The setter can replace it
        /// with any dictionary, or with null.
        /// </summary>
        private IDictionary<int, ICrossSectionPartInfo> crossSectionParts = new Dictionary<int, ICrossSectionPartInfo>();

        public ICrossSection CrossSection
        {
            get => 
                this.crossSection;
            set => 
                this.crossSection = value;
        }

        public IDictionary<int, ICrossSectionPartInfo> CrossSectionParts
        {
            get => 
                this.crossSectionParts;
            set => 
                this.crossSectionParts = value;
        }
    }
}
