namespace SyneLin.MprlModel.CrossSections
{
    /// <summary>A cross-section element of the section and material library (MPRL).</summary>
    public interface IMprlCrossSection : IMprlElement
    {
        /// <summary>The rolled profile family of the section (IPE, HEA ...).</summary>
        ProfileType CrossSectionType { get; }
    }
}
