namespace SyneLin.OpenModel.Connection
{
    public enum PlateDataScopeEnum
    {
        MATERIAL,
    }
}
