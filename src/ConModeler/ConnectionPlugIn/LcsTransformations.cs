/*
 * Converts local coordinate system axes into three rotation angles for plates and for members.
 * GetPlateRotations builds a transformation matrix and measures the rotations one at a time, about
 * X, then Y, then Z. It undoes each rotation before measuring the next, so the order of steps
 * matters. GetMemberRotations uses only the member direction and its local Y axis, and handles
 * three cases: horizontal, vertical and inclined.
 */
using System;
using CI;
using CI.Geometry3D;
using SyneLin.OpenModel.Model;

namespace ConModeler.ConnectionPlugIn
{
	public static class LcsTransformations
	{
		internal static (double angleZ, double angleY, double angleX) GetPlateRotations(
			SyneLin.OpenModel.Geometry3D.Point3D axisX,
			SyneLin.OpenModel.Geometry3D.Point3D axisY,
			SyneLin.OpenModel.Geometry3D.Point3D axisZ)
		{
			var transformation = new Matrix44(
				new Point3D(),
				new Vector3D(axisX.X, axisX.Y, axisX.Z).Normalize,
				new Vector3D(axisY.X, axisY.Y, axisY.Z).Normalize,
				new Vector3D(axisZ.X, axisZ.Y, axisZ.Z).Normalize);

			// Calculate Rotation about AxisX
			var startX = new Vector3D(1, 0, 0);
			var startY = new Vector3D(0, 1, 0);
			var startZ = new Vector3D(0, 0, 1);

			var rotatedAxisZ = transformation.AxisZ;
			// Zeroing the X component projects local Z onto the global YZ plane, keeping only the
			// part a rotation about X can produce.
			rotatedAxisZ.DirectionX = 0;

			var angleX = GeomOperation.GetClockwiseAngle(startZ, rotatedAxisZ, startX);
			// Rotating back by the found angle removes it, so the next measurement sees only the
			// remaining rotations.
			transformation.Rotate(-angleX, Axis.X);

			// Calculate Rotation about AxisY
			rotatedAxisZ = transformation.AxisZ;
			rotatedAxisZ.DirectionY = 0;

			var angleY = GeomOperation.GetClockwiseAngle(startZ, rotatedAxisZ, startY);
			transformation.Rotate(-angleY, Axis.Y);

			// Calculate Rotation about AxisZ
			var rotatedAxisY = transformation.AxisY;
			rotatedAxisY.DirectionZ = 0;

			var angleZ = GeomOperation.GetClockwiseAngle(startY, rotatedAxisY, startZ);

			return (angleZ: angleX, angleY: angleY, angleX: angleZ);
		}

		public static (double angleZ, double angleY, double angleX) GetMemberRotations(SyneLin.OpenModel.Geometry3D.Point3D axisX, SyneLin.OpenModel.Geometry3D.Point3D axisY)
		{
			var beamVec = new Vector3D(axisX.X, axisX.Y, axisX.Z);
			var tempLcsVec = new Vector3D(axisY.X, axisY.Y, axisY.Z);

			// For a horizontal member angleY is zero. The negated vector product of the member
			// axis and global Z gives a horizontal reference perpendicular to the member, and the
			// roll of local Y is measured from it.
			if (Extension.IsZero(axisX.Z))
			{
				var vector = new Vector3D(1, 0, 0);
				var temp = new Vector3D(0, 0, 1);
				var YZero = -1 * (beamVec * temp);

				var angleZ = -GeomOperation.GetClockwiseAngle(beamVec, vector, temp);
				var angleXt = -GeomOperation.GetClockwiseAngle(tempLcsVec, YZero, beamVec);

				return (angleZ: angleZ, angleY: 0, angleX: angleXt);
			}

			if (Extension.IsZero(axisX.X) && Extension.IsZero(axisX.Y))
			{
				var vector = new Vector3D(0, 1, 0);
				var angleXt = -GeomOperation.GetClockwiseAngle(tempLcsVec, vector, beamVec);
				// For a vertical member angleY is a quarter turn signed by Z; for example, axisX
				// (0,0,-1) gives -π/2.
				return (angleZ: 0, angleY: Math.PI / 2 * Math.Sign(axisX.Z), angleX: angleXt);
			}

			// Zeroing Z gives the member's horizontal projection. Its angle to global X is the
			// plan rotation, and its angle to the member is the tilt.
			var baseBeamYZ = new Vector3D(axisX.X, axisX.Y, 0);

			var beamPoint = new Vector3D(1, 0, 0);
			var tempMemberAxis = new Vector3D(0, 0, 1);

			var tempCrossBeamAxis = -1 * (beamVec * tempMemberAxis);

			var angleZ2 = -GeomOperation.GetClockwiseAngle(baseBeamYZ, beamPoint, tempMemberAxis);
			var angleY = GeomOperation.GetClockwiseAngle(beamVec, baseBeamYZ, tempCrossBeamAxis);
			var angleX = -GeomOperation.GetClockwiseAngle(tempLcsVec, tempCrossBeamAxis, beamVec);

			return (angleZ: angleZ2, angleY: angleY, angleX: angleX);
		}
	}
}
