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
			// on the segment itself (its tangent and point on an arc), as a path segment's system
			Matrix44 lcs = element.Segment.GetLCSOnPosInSegment(relativePosition);
			Vector3D y = lcs.AxisY, z = lcs.AxisZ;
			double c = Math.Cos(element.RotationRx), s = Math.Sin(element.RotationRx);
			return new Matrix44(lcs.Origin, lcs.AxisX, y * c + z * s, z * c - y * s);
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
