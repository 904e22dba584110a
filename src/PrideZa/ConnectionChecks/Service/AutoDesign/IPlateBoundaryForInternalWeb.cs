namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Plate boundary when the plate sits inside the web.
    /// </summary>
    internal interface IPlateBoundaryForInternalWeb : IPlateBoundary
    {
        double BottomOffset { get; }	// Defines vertical boundary of the bolts-held material
        double BoundingBoxHeight { get; }	// Defines maximal height of the plate
        double TopOffset { get; }	        // Defines vertical boundary of the bolts-held material
    }
}
