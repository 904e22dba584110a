using System.Collections.Generic;

namespace PrideZa.CssData.Shapes
{
	/// <summary>A polyline of a shape: its start point and the segments that follow.</summary>
	public sealed record Polyline(Point2D StartPoint, IReadOnlyList<PolylineSegment> Segments);
}
