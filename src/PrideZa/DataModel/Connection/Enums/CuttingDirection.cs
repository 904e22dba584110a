namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Cutting direction options for OperationFreeBolts
    /// </summary>
    public enum CuttingDirection
    {
        /// <summary>
        /// Direction is parallel with a chosen plate
        /// </summary>
        Parallel,
        /// <summary>
        /// Direction is perpendicular with a chosen plate
        /// </summary>
        Perpendicular,
        Above, Below, Horizontal, Vertical,
    }
}
