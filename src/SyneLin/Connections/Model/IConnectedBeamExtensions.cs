using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Values of a connected beam computed from its own members (reference line).
	/// </summary>
	public static class IConnectedBeamExtensions
	{
		/// <summary>
		/// The beam's straight line: through the start of its reference line, directed to the end
		/// of the reference line (for a curved beam this is the chord of the reference line).
		/// </summary>
		public static StraightLine GetStraightLine(this IConnectedBeam beam)
		{
			IPolyLine3D referenceLine = beam.ReferenceLine;
			return StraightLine.CreateStraightLineFromPoints(referenceLine[0].StartPoint, referenceLine[referenceLine.Count - 1].EndPoint);
		}

		/// <summary>
		/// The end plane of the beam through the given point: normal to the beam's straight line
		/// (GetStraightLine).
		/// </summary>
		public static Plane3D GetEndPlane(this IConnectedBeam beam, System.Windows.Media.Media3D.Point3D point)
		{
			return new Plane3D(point, beam.GetStraightLine().Direction);
		}

		/// <summary>The end plane of the beam through the given point (see the overload above).</summary>
		public static Plane3D GetEndPlane(this IConnectedBeam beam, IPoint3D point)
		{
			return beam.GetEndPlane(point.ToMediaPoint());
		}
	}
}
