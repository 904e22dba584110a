using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CI.Geometry3D;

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

		/// <summary>True when the last segment ends at the start point.</summary>
		bool IsClosed { get; }

		/// <summary>Adds a straight segment back to the start point unless the polyline is closed.</summary>
		void Close();

		/// <summary>Removes the segments ending within <paramref name="tolerance"/> of where they start.</summary>
		void RemoveDuplicatePoints(double tolerance);

		/// <summary>The vertices as a polygon, each arc cut into <paramref name="arcPieces"/> chords.</summary>
		IPolygon2D ToPolygon(int arcPieces);

		/// <summary>
		/// The parts of this polyline that <paramref name="other"/> runs along (within <paramref name="distanceTolerance"/>),
		/// each longer than <paramref name="lengthTolerance"/>, joined where they meet; empty when there are none.
		/// </summary>
		IList<IPolyLine2D> GetCommonParts(IPolyLine2D other, double lengthTolerance, double distanceTolerance);

		/// <summary>The polyline in 3D, laid in the plane <paramref name="projection"/> names, <paramref name="offset"/> along the third axis.</summary>
		IPolyLine3D To3D(Projection2D projection, double offset);

		/// <summary>The point <paramref name="length"/> along the polyline from its start; false when that is off the polyline.</summary>
		bool PointAtLength(double length, out Point point);

		/// <summary>The unit tangent <paramref name="length"/> along the polyline from its start; false when that is off the polyline.</summary>
		bool TangentAtLength(double length, out Vector tangent);

		/// <summary>The length along the polyline to <paramref name="point"/>; NaN when the point lies farther than <paramref name="tolerance"/> from it.</summary>
		double GetHeight(Point point, double tolerance);

		/// <summary>The point of the polyline <paramref name="location"/> along it from its start; false when that is off the polyline.</summary>
		bool GetTangentOnLocation(double location, out Point point);

		/// <summary>Sets <paramref name="point"/> to the point <paramref name="location"/> along the polyline; false (point unchanged) when that is off the polyline.</summary>
		bool GetConnectionPoint(double location, ref Point point);

		/// <summary>Whether <paramref name="point"/> lies within <paramref name="tolerance"/> of the polyline; <paramref name="index"/> is the segment it lies on (-1 if none).</summary>
		bool IsCurveOverlap(Point point, out int index, double tolerance);

		/// <summary>The length along the polyline to <paramref name="point"/> as a fraction of its length; NaN when the point lies farther than <paramref name="tolerance"/> from it.</summary>
		double GetParameterByDistanceNormalized(Point point, double tolerance);

		/// <summary>The point at <paramref name="relativePosition"/> (0 start, 1 end) of the length, transformed by <paramref name="transform"/>.</summary>
		Point GetAbsolutePostion(double relativePosition, Matrix transform);
	}
}
