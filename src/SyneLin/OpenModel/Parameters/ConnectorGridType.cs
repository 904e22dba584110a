namespace SyneLin.OpenModel.Parameters
{
    public enum ConnectorGridType
    {
        SinglePart,
    }
}
