namespace SyneLin.OpenModel.Loading
{
    /// <summary>Whether a variable load case acts fixed or may be left out.</summary>
    public enum VariableType
    {
        Fixed,
        Variable,
    }
}
