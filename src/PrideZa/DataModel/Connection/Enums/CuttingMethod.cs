namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Cutting method for OperationFreeBolts
    /// </summary>
    public enum CuttingMethod
    {
        /// <summary>
        /// Bolts are created in a defined rectangle and rotated in a defined plane
        /// </summary>
        BoundingBox,
        /// <summary>
        /// Bolts cutting the chosen plate in a defined plane are created
        /// </summary>
        Surface,
        /// <summary>
        /// Bolts cutting the chosen plate in a defined plane surroundings are created
        /// </summary>
        SurfaceAllAround,
        /// <summary>
        /// Bolts cutting a chain of plates in a defined plane surroundings are created
        /// </summary>
        MitreCut,
        Cope, NotchedEndCope, Unknown, RectangularContouringCut, Radial, Plasma, Autogen, Mitre,
    }
}
