namespace SyneLin.OpenModel.Loading
{
    /// <summary>Sub-kind of a load case in the open model.</summary>
    public enum LoadCaseSubType
    {
        Permanent,
        Seismic,
        SeismicSpectrum,
    }
}
