namespace SyneLin.WsLib
{
    /// <summary>Which value member of a DataSetupItem holds its data.</summary>
    public enum SetupItemType
    {
        Double,
        Bool,
        Int,
        String,
    }
}
