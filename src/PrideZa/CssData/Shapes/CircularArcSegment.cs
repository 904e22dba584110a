namespace PrideZa.CssData.Shapes
{
	/// <summary>
	/// A circular arc of a <see cref="Polyline"/>, SVG style: its radius, the large-arc flag (1 for an
	/// arc over 180 degrees) and the sweep flag (1 for clockwise).
	/// </summary>
	public sealed record CircularArcSegment(Point2D EndPoint, double Radius, int LargeArcFlag, int SweepFlag) : PolylineSegment(EndPoint);
}
