namespace SyneLin.DRDesignCalculator.Result;

/// <summary>
/// A struct, so copies are independent and a default instance holds zero for every limit.
/// </summary>
public struct MinMaxStrainStress
{
    /// <summary>
    /// Gets or sets stress type value
    /// </summary>
    public double MaxStress;

    /// <summary>
    /// Gets or sets stress type value
    /// </summary>
    public double MinStress;

    /// <summary>
    /// Gets or sets strain type value
    /// </summary>
    public double MaxStrain;

    /// <summary>
    /// Gets or sets strain type value
    /// </summary>
    public double MinStrain;
}
