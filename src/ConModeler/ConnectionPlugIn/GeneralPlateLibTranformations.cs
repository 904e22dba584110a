/*
 * Converts a plate's library data from member-relative to joint-relative placement.
 * TransformToJoint reads the LCS vectors through GetPlateLcs, writes the new origin and the three
 * rotation angles into fixed data slots, and then changes the relation flag.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;
using System.Collections.Generic;
using static ConModeler.ConnectionPlugIn.LcsTransformations;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;

namespace ConModeler.ConnectionPlugIn
{
	public static class GeneralPlateLibTranformations
	{
        public static void TransformToJoint(LibItemData libData, int shiftId = 0)
        {
            // Every slot index is offset by shiftId, so with shiftId 20 the flag sits in slot 28
            // and the results go to slots 29 to 34.
            PlateRelatedTo relatedTo = libData.ReadEnum<PlateRelatedTo>(8 + shiftId);
            if (relatedTo != PlateRelatedTo.Member)
            {
                return;
            }

            (Point3D vLcsNew, Point3D v90Start, Point3D v90End, Point3D vPModel) = GetPlateLcs(libData, shiftId);

            libData.WriteDouble(9 + shiftId, vLcsNew.X);
            libData.WriteDouble(10 + shiftId, vLcsNew.Y);
            libData.WriteDouble(11 + shiftId, vLcsNew.Z);

            (double angleX, double angleY, double angleZ) = GetPlateRotations(v90Start, v90End, vPModel);

            libData.WriteDouble(12 + shiftId, angleX);
            libData.WriteDouble(13 + shiftId, angleY);
            libData.WriteDouble(14 + shiftId, angleZ);

            // The flag is written only after all six values. A second call on the same data
            // therefore sees Joint and returns without changing anything.
            libData.WriteEnum(8 + shiftId, PlateRelatedTo.Joint);
        }

        private static (Point3D vLcsNew, Point3D v90Start, Point3D v90End, Point3D vPModel) GetPlateLcs(SyneLin.WsLib.LibItemData libData, int shiftId)
        {
            List<double> dataPlateLcs = GeneralPlateLibCmd.GetPlateLcs(libData, shiftId);

            // The list is split into four consecutive X, Y, Z triples, so it needs at least 12
            // values. With fewer, the List indexer throws.
            Point3D vLcsNew = new Point3D() { X = dataPlateLcs[0], Y = dataPlateLcs[1], Z = dataPlateLcs[2] };

            Point3D v90Start = new Point3D() { X = dataPlateLcs[3], Y = dataPlateLcs[4], Z = dataPlateLcs[5] };
            Point3D v90End = new Point3D() { X = dataPlateLcs[6], Y = dataPlateLcs[7], Z = dataPlateLcs[8] };
            Point3D vPPoint = new Point3D() { X = dataPlateLcs[9], Y = dataPlateLcs[10], Z = dataPlateLcs[11] };
            return (vLcsNew, v90Start, v90End, vPPoint);
        }
    }
}
