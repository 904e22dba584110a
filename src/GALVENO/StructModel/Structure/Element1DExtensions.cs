using System;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Local coordinate systems on a 1D element. X runs along the element axis; the unrotated Y is
	/// horizontal (global Z x X), or global Y for a vertical element; the system is then rolled by
	/// RotationRx about X.
	/// </summary>
	public static class Element1DExtensions
	{
		/// <summary>LCS at the relative position (0 start, 1 end) on the element axis.</summary>
		public static Matrix44 GetCentroidalLcsOnPosition(this IElement1D element, double relativePosition)
		{
			IPoint3D a = element.Segment.StartPoint, b = element.Segment.EndPoint;
			var x = new Vector3D(b, a).Normalize;
			var y = Math.Abs(x.DirectionX) < 1e-10 && Math.Abs(x.DirectionY) < 1e-10 ? new Vector3D(0, 1, 0) : (new Vector3D(0, 0, 1) * x).Normalize;
			var z = x * y;
			double c = Math.Cos(element.RotationRx), s = Math.Sin(element.RotationRx);
			var origin = new Point3D(a.X + (b.X - a.X) * relativePosition, a.Y + (b.Y - a.Y) * relativePosition, a.Z + (b.Z - a.Z) * relativePosition);
			return new Matrix44(origin, x, y * c + z * s, z * c - y * s);
		}

		/// <summary>LCS at the relative position (0 start, 1 end) on the element axis.</summary>
		public static Matrix44 GetLCSOnPos(this IElement1D element, double relativePosition) => GetCentroidalLcsOnPosition(element, relativePosition);

		/// <summary>The normal (local Z axis) of the member at the relative position on the element.</summary>
		public static Vector3D GetNormalVectorOnMember1D(this IElement1D element, double relativePosition) => GetCentroidalLcsOnPosition(element, relativePosition).AxisZ;

		/// <summary>The span a span element lies in.</summary>
		public static ISpan GetSpan(this ISpanElement element) => element.Span;

		/// <summary>
		/// As <see cref="GetCentroidalLcsOnPosition"/>, with the origin moved by the eccentricities
		/// (local, interpolated linearly from the start to the end of the element).
		/// </summary>
		public static Matrix44 GetCentroidalLcsOnPositionWithEccentricities(this IElement1D element, double relativePosition)
		{
			var lcs = GetCentroidalLcsOnPosition(element, relativePosition);
			double t = relativePosition;
			var ecc = new Vector3D(
				element.EccentricityBeginX + (element.EccentricityEndX - element.EccentricityBeginX) * t,
				element.EccentricityBeginY + (element.EccentricityEndY - element.EccentricityBeginY) * t,
				element.EccentricityBeginZ + (element.EccentricityEndZ - element.EccentricityBeginZ) * t);
			lcs.Origin = lcs.Origin + lcs.TransformToGCS(ecc);
			return lcs;
		}
	}
}
