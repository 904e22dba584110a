namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Plate boundary when the plate lies against an outstand flange.
    /// </summary>
    internal interface IPlateBoundaryForOutstandFlange : IPlateBoundary
    {
        double FlangeWidth { get; }	                // Width of the outstand beam's flange
        double MaxPlateHeightForInnerSurface { get; }	// Maximal acceptable height of the plate for the plate-to-flange inner surface
        double MaxPlateHeightForOuterSurface { get; }	// Maximal acceptable height of the plate for the plate-to-flange outer surface
    }
}
