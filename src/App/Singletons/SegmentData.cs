/*
 * Holds one Tekla beam and the values that describe it as a segment at a connection: the connected
 * end, three eccentricities, insertion point, direction, angles, a local coordinate matrix, length
 * and fitting planes. It is a mutable record with no logic, so callers fill the properties and
 * read them back.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace App.Singletons
{
    internal class SegmentData
    {
        internal Beam Beam { get; set; }

        internal PrideZa.OpenModelLink.BeamEnd ConnectedEnd { get; set; }

        internal double EccentricityX { get; set; }

        internal double EccentricityY { get; set; }

        internal double EccentricityZ { get; set; }

        internal Point3D InsertPoint { get; set; }

        internal Vector3D DirVect { get; set; }

        internal bool IsContinuous { get; set; }

        internal double Alpha { get; set; }

        internal double Beta { get; set; }

        internal double RotationX { get; set; }

        internal bool IsOpositeOrient { get; set; }

        internal Point3D PointInConnection { get; set; }

        internal CI.Geometry3D.Matrix44 LcsSegmentMatrix { get; set; }

        internal double Length { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so planes can be added without creating the
        /// list first.
        /// </summary>
        internal List<GeometricPlane> Fittings { get; set; } = new List<GeometricPlane>();

        /// <summary>
        /// Starts as the zero vector until a caller assigns an offset.
        /// </summary>
        internal Vector3D CentOfGravityOffsetGCS { get; set; } = new Vector3D();

        internal bool IsNegativeObject { get; set; }

    }

}
