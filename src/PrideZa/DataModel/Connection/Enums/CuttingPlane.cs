namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// CuttingPlane options for OperationFreeBolts with a Surface method
    /// </summary>
    public enum CuttingPlane
    {
        /// <summary>
        /// Bolts are cut from the closer side
        /// </summary>
        Closer,
        /// <summary>
        /// Bolts are cut from the farther side
        /// </summary>
        Farther,
        PositiveSection, NegativeSection, Left, Right,
    }
}
