namespace PrideZa.DataModel.CrossSections.Shapes.SteelWelded;

/// <summary>
/// A welded steel I shape: two equal flanges on a web. Dimensions in metres.
/// </summary>
public record SteelWeldedI : Shape
{
    public double FlangeThickness { get; init; }

    public double FlangeWidth { get; init; }

    public double WebHeight { get; init; }

    public double WebThickness { get; init; }
}
