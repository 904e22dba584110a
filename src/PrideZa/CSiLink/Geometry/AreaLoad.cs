namespace PrideZa.CSiLink.Geometry;

/// <summary>
/// A uniform load on an area in one load case.
/// </summary>
internal class AreaLoad
{
}
