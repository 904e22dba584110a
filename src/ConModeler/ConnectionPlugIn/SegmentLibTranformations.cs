/*
 * Converts a library item's Local placement into another placement form in place, within the same
 * LibItemData. Both methods read the stored placement definition, derive member rotations from the
 * stored X and Y LCS directions, then overwrite the placement type and angle entries.
 * TransformToDirection turns Local into Fixed, keeping only the third rotation.
 * TransformToRotations turns Local into Rotation, storing all three. An item already in the target
 * form returns unchanged, and any other placement type throws NotImplementedException.
 */
using System;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsCommon;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    public static class SegmentLibTranformations
    {
		public static void TransformToDirection(LibItemData libData)
		{
			PlacementDefinitionType placementType = PlacementDefinitionType.Rotation;
			// An item with no stored placement definition counts as Rotation, so this method
			// throws for it.
			if (libData.ContainsId((int)LibSegments.PlacementDefinition))
			{
				placementType = libData.ReadEnum<PlacementDefinitionType>((int)LibSegments.PlacementDefinition);
			}

			switch (placementType)
			{
				case PlacementDefinitionType.Fixed:
					return;
				case PlacementDefinitionType.Local:
					Point3D xLcsDirection = libData.ReadObject<Point3D>((int)LibSegments.X_LCS_Direction1);
					Point3D yLcsDirection_RCS = libData.ReadObject<Point3D>((int)LibSegments.Y_LCS_Direction1_RCS);
					double angle = libData.ReadDouble((int)LibSegments.Angle);

                    var angles = LcsTransformations.GetMemberRotations(xLcsDirection, yLcsDirection_RCS);
                    // Setting the type to Fixed makes a repeat call return early instead of adding
                    // the rotation to Angle a second time.
                    libData.WriteEnum((int)LibSegments.PlacementDefinition, PlacementDefinitionType.Fixed);
                    // Only the third rotation is kept, added to the existing Angle. For example,
                    // Item3 0.5 and Angle 0.2 store 0.7. The first two rotations are discarded.
                    libData.WriteDouble((int)LibSegments.Angle, angles.Item3 + angle);
                    break;
				case PlacementDefinitionType.Rotation:
                    throw new NotImplementedException();
				default:
					throw new NotImplementedException();
			}
		}

        public static void TransformToRotations(LibItemData libData)
        {
            PlacementDefinitionType placementType = PlacementDefinitionType.Rotation;
            if (libData.ContainsId((int)LibSegments.PlacementDefinition))
            {
                placementType = libData.ReadEnum<PlacementDefinitionType>((int)LibSegments.PlacementDefinition);
            }

            switch (placementType)
            {
                case PlacementDefinitionType.Rotation:
                    return;
                case PlacementDefinitionType.Local:
                    Point3D xLcsDirection = libData.ReadObject<Point3D>((int)LibSegments.X_LCS_Direction1);
                    Point3D yLcsDirection_RCS = libData.ReadObject<Point3D>((int)LibSegments.Y_LCS_Direction1_RCS);
                    double angle = libData.ReadDouble((int)LibSegments.Angle);
                    var angles = LcsTransformations.GetMemberRotations(xLcsDirection, yLcsDirection_RCS);
                    double rX = angles.Item1;
                    double rY = angles.Item2;
                    double rZ = angles.Item3;

                    // Setting the type to Rotation makes a repeat call return early, so rZ is
                    // never added to Angle twice.
                    libData.WriteEnum((int)LibSegments.PlacementDefinition, PlacementDefinitionType.Rotation);
                    libData.WriteDouble((int)LibSegments.RotationX, rX);
                    libData.WriteDouble((int)LibSegments.RotationY, rY);
                    libData.WriteDouble((int)LibSegments.Angle, rZ + angle);
                    break;
                case PlacementDefinitionType.Fixed:
                    throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }
	}
}
