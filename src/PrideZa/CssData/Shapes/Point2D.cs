namespace PrideZa.CssData.Shapes
{
	/// <summary>A point of a shape's polyline (metres).</summary>
	public sealed record Point2D(double X, double Y);
}
