namespace SyneLin.OpenModel.Loading
{
    /// <summary>Kind of a load case in the open model.</summary>
    public enum LoadCaseType
    {
        Permanent,
        Variable,
        SteelWeightGenerator,
        O3UserDefined,
    }
}
