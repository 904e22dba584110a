namespace PrideZa.CssData.Shapes
{
	/// <summary>A straight piece of a <see cref="Polyline"/>.</summary>
	public sealed record LineSegment(Point2D EndPoint) : PolylineSegment(EndPoint);
}
