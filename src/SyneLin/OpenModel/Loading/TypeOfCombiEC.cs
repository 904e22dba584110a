namespace SyneLin.OpenModel.Loading
{
    /// <summary>Eurocode combination kind.</summary>
    public enum TypeOfCombiEC
    {
        Ecd_UserDef,
    }
}
