namespace PrideZa.CSiLink.Geometry;

/// <summary>
/// The properties of one area of the model, as fetched by <see cref="IAreasGeometry"/>.
/// </summary>
internal class AreaProperties
{
}
