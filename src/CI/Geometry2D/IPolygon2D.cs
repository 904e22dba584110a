using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A 2D polygon given by its vertices.</summary>
	public interface IPolygon2D : IList<Point>
	{
		/// <summary>The box holding the vertices.</summary>
		Rect GetBBox();

		/// <summary>The box holding the vertices (as <see cref="GetBBox"/>).</summary>
		Rect BoundingBox { get; }

		/// <summary>The area enclosed by the vertices, positive when they run anticlockwise.</summary>
		double Area();
	}
}
