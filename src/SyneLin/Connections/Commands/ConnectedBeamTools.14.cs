/*
 * Extension helpers for a connected beam that reposition and resize the plates and welds attached
 * to it. SetMemberLength takes one of two paths depending on IsStraight. Each path builds planes
 * perpendicular to the normalized member axis: a base plane through the current end of the first
 * section-centre segment, and a target plane at the new length. It then trims every plate outline
 * and shifts every weld between those planes. TrimPlateToPlanes feeds both the current and the
 * original plate outline to TrimSegmentsToPlanes, which moves matching edges along the axis onto
 * the target plane. MoveBeamPlates shifts every plate and then the member's own frame by one
 * offset.
 */
using CI.Geometry3D;
using CI.Math;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        public static void UpdateBeamRelatedPlates(this IConnectedBeam beam, IPlate removedPlate, bool substituteRemovedPlate = false)
        {
            LargerPlateFilter filter = new LargerPlateFilter();
            filter.ReferencePlate = removedPlate;
            IDictionary<int, IPlate> platesPositions = beam.GetPlatesPositionList();
            bool isRelatedToItself = filter.ReferencePlate.GetRelatedPlates().Contains(filter.ReferencePlate);
            IPlate p = filter.ReferencePlate.GetRelatedPlates().FirstOrDefault(filter.IsLargerThanReference);
        }

        /// <summary>
        /// Returns false when the beam has no section, so a missing section never matches any type;
        /// otherwise compares the section's profile type with the requested one.
        /// </summary>
        internal static bool HasCrossSectionType(this IConnectedBeam beam, GALVENO.StructModel.Libraries.CrossSection.CrossSectionType type)
        {
            var sec = beam.GetSection();
            if (sec == null)
                return false;

            return sec.GetProfileType() == type;
        }

        /// <summary>
        /// Applies the single offset orientAlong to each plate's region and local-matrix origin,
        /// clearing its model reference, then to the member's reference matrix, section-centre
        /// line, origin and control point.
        /// </summary>
        private static void MoveBeamPlates(IConnectedBeam member, Vector3D orientAlong, bool useCenterOfMass = false)
        {
            // The offset is rebuilt in the CI geometry type because the region and point Move
            // calls below take that vector type.
            CI.Geometry3D.Vector3D newAxisY = new CI.Geometry3D.Vector3D(orientAlong.X, orientAlong.Y, orientAlong.Z);

            foreach (IPlate plate in member.GetPlatesPositionList().Values)
            {
                Point3D transformedCenter = plate.GetLocalMatrix().GetTranslationVector().ocv_to_w3_Point();
                plate.GetRegion().Move(newAxisY);

                CI.Geometry3D.Matrix44 transformationMatrix = (CI.Geometry3D.Matrix44)plate.GetLocalMatrix();

                transformedCenter = (transformedCenter + orientAlong);

                transformationMatrix.SetTranslationVector(transformedCenter);
                plate.SetPlateModelReference(null);
            }

            member.SetReferenceMatrixAndVerifyVectorY(newAxisY, useCenterOfMass);
            member.GetSectionCenter().SetNewLocalReferenceLine(newAxisY);
            IPoint3D origin = member.GetReferenceMatrix().GetTranslationVector();
            origin.Move(newAxisY);
            member.GetReferenceMatrix().SetTranslationVector(origin);
            member.GetControlPoint().Add(ref orientAlong);

            // Runs last, after both the plates and the member frame carry the offset, so the
            // relative position is computed from the final geometry.
            member.UpdateRelativePosition();
        }

        /// <summary>
        /// Sets the member length.
        /// </summary>
        /// <param name="beam">The beam.</param>
        /// <param name="newLength">The new length.</param>
        public static void SetMemberLength(IConnectedBeam beam, double newLength)
        {
            Vector3D startMember = beam.GetMemberAxis().Direction;
            var memberMatrix = beam.GetReferenceMatrix();

            // A curved member is lengthened only at the end of its first segment, measured from
            // the reference-matrix origin, while a straight member is resized symmetrically about
            // its control point.
            if (!beam.IsStraight())
            {
                // Normalizing makes newLength a true distance along the axis; the straight branch
                // normalizes the axis vector the same way.
                startMember.Normalize();
                Point3D snowLocal = (memberMatrix.GetTranslationVector().ocv_to_w3_Point() + newLength * startMember);
                // The base plane is built before SetPosition moves the segment end, so it still
                // marks the old end where the plate edges lie.
                var bottomPlaneLocal = new Plane3D(beam.GetSectionCenter().GetSegment(0).GetEndPoint().ocv_to_w3_Point(), startMember);
                var topPlaneLocal = new Plane3D(snowLocal, startMember);
                // SetPosition places the end of the first section-centre segment at the new target
                // point.
                snowLocal.SetPosition(beam.GetSectionCenter().GetSegment(0).GetEndPoint());

                foreach (var plate in beam.GetPlatesPositionList())
                {
                    TrimPlateToPlanes(startMember, bottomPlaneLocal, topPlaneLocal, plate.Value);
                }

                Vector3D normalDirCopy = startMember;

                // Each weld has two geometries, and both are moved between the same pair of
                // planes.
                foreach (var weld in beam.GetWeldsOnPlates())
                {
                    IWeldGeometry wgFirst = weld.Value.GetWeldGeometryFirst();
                    SetNewWeldCenter(bottomPlaneLocal, topPlaneLocal, normalDirCopy, wgFirst);

                    IWeldGeometry wgSecond = weld.Value.GetWeldGeometrySecond();
                    SetNewWeldCenter(bottomPlaneLocal, topPlaneLocal, normalDirCopy, wgSecond);
                }
            }
            else
            {
                startMember.Normalize();
                // Example: control point at the origin, axis (1,0,0) and newLength 4000 give an
                // end target of (2000,0,0) and a start target of (-2000,0,0), splitting the length
                // evenly about the control point.
                Point3D endLocal = (beam.GetControlPoint().ocv_to_w3_Point() + (0.5 * newLength) * startMember);
                var endBasePlane = new Plane3D(beam.GetSectionCenter().GetSegment(0).GetEndPoint().ocv_to_w3_Point(), startMember);
                var endTargetPlane = new Plane3D(endLocal, startMember);
                endLocal.SetPosition(beam.GetSectionCenter().GetSegment(0).GetEndPoint());

                Point3D startLocal = (beam.GetControlPoint().ocv_to_w3_Point() - (0.5 * newLength) * startMember);
                // The start pair mirrors the end pair, using the first segment's start point as
                // its base.
                var startBasePlane = new Plane3D(beam.GetSectionCenter().GetSegment(0).GetStartPoint().ocv_to_w3_Point(), startMember);
                var startTargetPlane = new Plane3D(startLocal, startMember);
                startLocal.SetPosition(beam.GetSectionCenter().GetSegment(0).GetStartPoint());

                foreach (var plate in beam.GetPlatesPositionList())
                {
                    // Each plate is trimmed against both plane pairs, so edges at either end can
                    // move.
                    TrimPlateToPlanes(startMember, startBasePlane, startTargetPlane, endBasePlane, endTargetPlane, plate.Value);
                }

                Vector3D normalDirCopy = startMember;

                foreach (var weld in beam.GetWeldsOnPlates())
                {
                    IWeldGeometry wgFirst = weld.Value.GetWeldGeometryFirst();
                    SetNewWeldCenter(endBasePlane, endTargetPlane, normalDirCopy, wgFirst);
                    // Each weld geometry is passed through the end planes first and then through
                    // the start planes.
                    SetNewWeldCenter(startBasePlane, startTargetPlane, normalDirCopy, wgFirst);

                    IWeldGeometry wgSecond = weld.Value.GetWeldGeometrySecond();
                    SetNewWeldCenter(endBasePlane, endTargetPlane, normalDirCopy, wgSecond);
                    SetNewWeldCenter(startBasePlane, startTargetPlane, normalDirCopy, wgSecond);
                }
            }
        }

        /// <summary>
        /// The current region and the original region are trimmed with the same planes, so both
        /// outlines agree on the new length.
        /// </summary>
        private static void TrimPlateToPlanes(Vector3D newAxisY, Plane3D bottomPlaneTransformed, Plane3D topPlaneTransformed, IPlate plate)
        {
            TrimSegmentsToPlanes(newAxisY, bottomPlaneTransformed, topPlaneTransformed, plate.GetRegion().Outline);
            TrimSegmentsToPlanes(newAxisY, bottomPlaneTransformed, topPlaneTransformed, plate.GetOriginalRegion().Outline);
        }
        private static void TrimPlateToPlanes(Vector3D newAxisY, Plane3D bottomPlaneTransformedStart, Plane3D topPlaneTransformedStart, Plane3D bottomPlaneTransformedEnd, Plane3D topPlaneTransformedEnd, IPlate plate)
        {
            TrimSegmentsToPlanes(newAxisY, bottomPlaneTransformedStart, topPlaneTransformedStart, bottomPlaneTransformedEnd, topPlaneTransformedEnd, plate.GetRegion().Outline);
            TrimSegmentsToPlanes(newAxisY, bottomPlaneTransformedStart, topPlaneTransformedStart, bottomPlaneTransformedEnd, topPlaneTransformedEnd, plate.GetOriginalRegion().Outline);
        }

        private static void TrimSegmentsToPlanes(Vector3D normalDir, Plane3D bottomPlaneTransformed, Plane3D topPlaneTransformed, IPolyLine3D lineTransformed)
        {
            foreach (ISegment3D segment in lineTransformed.Segments)
            {
                // Only segments whose start and end points both pass the MathTools.IsEqual
                // distance check against the base plane are moved; every other segment keeps its
                // shape.
                if (MathTools.IsEqual(bottomPlaneTransformed.GetDistanceFromPoint(segment.GetStartPoint()), 0.001))
                {
                    if (MathTools.IsEqual(bottomPlaneTransformed.GetDistanceFromPoint(segment.GetEndPoint()), 0.001))
                    {
                        // Each endpoint is projected along the axis direction onto the target
                        // plane, and both projections are computed before either point is written
                        // back.
                        Point3D origin = segment.GetStartPoint().ocv_to_w3_Point();
                        StraightLine lineStart = new StraightLine(ref origin, ref normalDir);
                        Point3D intersectionPointStart = topPlaneTransformed.IntersectLineamGetPoint3D(ref lineStart);
                        Point3D origin2 = segment.GetEndPoint().ocv_to_w3_Point();
                        StraightLine lineEnd = new StraightLine(ref origin2, ref normalDir);
                        Point3D intersectionPointEnd = topPlaneTransformed.IntersectLineamGetPoint3D(ref lineEnd);
                        // Writing both intersection points back moves the whole edge onto the
                        // target plane, lengthening or shortening the outline along the axis.
                        intersectionPointStart.SetPosition(segment.GetStartPoint());
                        intersectionPointEnd.SetPosition(segment.GetEndPoint());
                    }
                }
            }
        }
    }
}
