namespace SyneLin.OpenModel.Loading
{
    /// <summary>How a Eurocode combination is evaluated.</summary>
    public enum TypeCalculationCombiEC
    {
        Comb_Linear,
        Comb_NonLin,
        Comb_Unknown,
    }
}
