using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A segment of a 2D polyline; it starts where the previous one ends.</summary>
	public interface ISegment2D
	{
		Point EndPoint { get; set; }

		/// <summary>Length of the segment starting at <paramref name="startPoint"/>.</summary>
		double GetLength(ref Point startPoint);

		/// <summary>Unit tangent at <paramref name="relativePosition"/> (0 start, 1 end) of the segment starting at <paramref name="startPoint"/>.</summary>
		Vector GetTangent(ref Point startPoint, double relativePosition);

		/// <summary>The point at <paramref name="relativePosition"/> (0 start, 1 end) of the segment starting at <paramref name="startPoint"/>.</summary>
		Point GetPointOnSegment(ref Point startPoint, double relativePosition);

		ISegment2D Clone();
	}
}
