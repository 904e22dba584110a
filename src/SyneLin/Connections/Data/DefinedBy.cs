namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Part is defined by plate or by coordinate system.
    /// </summary>
    public enum DefinedBy
    {
        /// <summary>
        /// This is not the same enum as DefineBy; Plate (0) is the default.
        /// </summary>
        Plate = 0,
        CoordSys = 1
    }
}
