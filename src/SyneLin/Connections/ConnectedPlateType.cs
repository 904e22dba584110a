namespace SyneLin.Connections
{
    /// <summary>Kind of plate a fastener column is positioned on.</summary>
    public enum ConnectedPlateType
    {
        None = 0,
        MainPlate,
        ConnectedPlate,
    }
}
