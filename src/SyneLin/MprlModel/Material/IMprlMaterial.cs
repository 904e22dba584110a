namespace SyneLin.MprlModel.Material
{
    /// <summary>A material element of the section and material library (MPRL).</summary>
    public interface IMprlMaterial : IMprlElement
    {
        /// <summary>The country of the library the material belongs to, as the project country code the structural-model material factory is chosen by.</summary>
        CI.CountryCode GetCountryCode();
    }
}
