/*
 * Converts the placement of an added member in a library item's data from start and end points
 * into rotation angles, rewriting the entries in place; items related to anything else, or already
 * using rotations, are left unchanged.
 */
using System;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	public static class AddedMemberTransformations
	{
		/// <summary>
		/// Integer ids of the data entries this conversion reads and writes.
		/// </summary>
		private static class ConnectionDataMembers
		{
			public const int Alpha = 2;
			public const int Beta = 3;
			public const int RollAngle = 4;
			public const int MemberRelatedTo = 15;
			public const int RotationsOrPoints = 36;
			public const int PointFrom = 38;
			public const int PointTo = 39;
		}

		public static void TransformToRotations(LibItemData libData)
		{
			var relatedTo = libData.ReadEnum<MemberRelatedTo>(ConnectionDataMembers.MemberRelatedTo);
			if (relatedTo != MemberRelatedTo.AddedMember)
				return;

			// A missing placement entry counts as rotations, so such items return untouched.
			var transformation = PlacementDefinitionType.Rotations;

			if (libData.ContainsId(ConnectionDataMembers.RotationsOrPoints))
				transformation = libData.ReadEnum<PlacementDefinitionType>(ConnectionDataMembers.RotationsOrPoints);

			if (transformation == PlacementDefinitionType.Rotations)
				return;

			// Any placement type other than points or rotations throws.
			if (transformation != PlacementDefinitionType.Points)
				throw new NotImplementedException();

			Point3D ptStart = libData.ReadObject<Point3D>(ConnectionDataMembers.PointFrom);
			Point3D ptEnd = libData.ReadObject<Point3D>(ConnectionDataMembers.PointTo);
			var rollAngle = libData.ReadDouble(ConnectionDataMembers.RollAngle);

			var (alpha, beta, roll) = LcsTransformations.GetMemberRotations(ptStart, ptEnd);

			libData.WriteEnum(ConnectionDataMembers.RotationsOrPoints, PlacementDefinitionType.Rotations);
			libData.WriteDouble(ConnectionDataMembers.Alpha, alpha);
			libData.WriteDouble(ConnectionDataMembers.Beta, beta);
			// The previously stored roll is added to the roll derived from the points, not
			// replaced by it.
			libData.WriteDouble(ConnectionDataMembers.RollAngle, roll + rollAngle);
		}
	}
}
