namespace SyneLin.MprlModel
{
    /// <summary>
    /// Filter of the section and material library (MPRL) elements: each criterion left unset lets any
    /// element pass.
    /// </summary>
    public class MprlFilter : IMprlFilter
    {
        public TableContainerType? ContainerType { get; set; }

        /// <summary>Shape families an element may have; None lets any pass.</summary>
        public CssType CrossSectionTypeFilter { get; set; }

        /// <summary>Material kinds an element may have; None lets any pass.</summary>
        public WsLibCssService.MaterialType MaterialFilter { get; set; }

        public OpenModel.CountryCode? CountryCodeFilter { get; set; }

        /// <summary>True when an element of kind <paramref name="kind"/> (its container, shape, material and country) passes this filter.</summary>
        public bool Matches(MprlFilter kind)
        {
            return (ContainerType == null || ContainerType == kind.ContainerType)
                && (CrossSectionTypeFilter == CssType.None || (CrossSectionTypeFilter & kind.CrossSectionTypeFilter) != 0)
                && (MaterialFilter == WsLibCssService.MaterialType.None || (MaterialFilter & kind.MaterialFilter) != 0)
                && (CountryCodeFilter == null || CountryCodeFilter == kind.CountryCodeFilter);
        }
    }
}
