using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A 2D polyline: a start point and segments, each ending where the next starts.</summary>
	public interface IPolyLine2D
	{
		Point StartPoint { get; set; }

		IList<ISegment2D> Segments { get; }

		/// <summary>The box holding the vertices and arcs.</summary>
		Rect Bounds { get; }

		/// <summary>Area enclosed by the (closed) polyline, positive when it runs anticlockwise.</summary>
		double Area { get; }

		/// <summary>Length of the polyline along its segments.</summary>
		double Length { get; }

		IPolyLine2D Clone();
	}
}
