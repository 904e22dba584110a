using System.Collections.Generic;

namespace PrideZa.CssData.Shapes
{
	/// <summary>A region of a shape: the closed outline, its openings and the angle (degrees) its arcs are discretized by.</summary>
	public sealed record Region(Polyline Outline, IReadOnlyList<Polyline> Openings, double DiscretizationAngle);
}
