/*
 * Names the two load kinds, tension and shear, as an enum.
 */
namespace PrideZa.ConnectionCheckAUS
{
    /// <summary>
    /// Tension is 0 and so the default value; Shear is 1.
    /// </summary>
    public enum LoadType { Tension, Shear }
}
