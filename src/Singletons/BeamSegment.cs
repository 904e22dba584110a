/*
 * Holds the data for one member connected to the processed connection: the Tekla beam, which end
 * joins, eccentricities, insertion point and direction, rotations, the local segment matrix,
 * length and fitting planes.
 */
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;


namespace Singletons
{
    //This class contains parameters relevant to members, connected to processed connection
    internal class BeamSegment
    {
        /// <summary>
        /// Fittings starts as an empty list, so callers can add planes without a null check. The
        /// centre-of-gravity offset starts as the zero vector until it is set.
        /// </summary>
        internal BeamSegment()
        {
            Fittings = new List<GeometricPlane>();
            CentOfGravityOffsetGCS = default(System.Windows.Media.Media3D.Vector3D);
        }
        internal Beam Beam { get; set; } //member

        internal PrideZa.OpenModelLink.BeamEnd ConnectedEnd { get; set; }
        internal double EccentricityX { get; set; }
        internal double EccentricityY { get; set; }
        internal double EccentricityZ { get; set; }

        internal System.Windows.Media.Media3D.Point3D InsertPoint { get; set; }
        internal System.Windows.Media.Media3D.Vector3D DirVect { get; set; }
        internal bool IsContinuous { get; set; }
        internal double Alpha { get; set; }
        internal double Beta { get; set; }
        internal double RotationX { get; set; }
        internal bool IsOpositeOrient { get; set; }
        internal System.Windows.Media.Media3D.Point3D PointInConnection { get; set; }
        internal CI.Geometry3D.Matrix44 LcsSegmentMatrix { get; set; }
        internal double Length { get; set; }
        internal List<GeometricPlane> Fittings { get; set; }
        internal System.Windows.Media.Media3D.Vector3D CentOfGravityOffsetGCS { get; set; }

        internal bool IsNegativeObject { get; set; }


    }
}
