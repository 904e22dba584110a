namespace PrideZa.CssData.Shapes
{
	/// <summary>One piece of a <see cref="Polyline"/>, running from the end of the one before to <see cref="EndPoint"/>.</summary>
	public abstract record PolylineSegment(Point2D EndPoint);
}
