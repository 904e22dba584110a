/*
 * Links Tekla beams to an open-model connection point and turns beam segment contour planes into
 * cut data on a beam. AddBeamsToConnection matches each beam's end nodes against the connection's
 * node and registers matching members. AddCutPlanesFromBeam converts each contour plane, or a
 * single offset plane when there are none, and hands it to AddCutFromPlane, which appends it to
 * the beam's Cuts list.
 */
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        #region joint

        /// <summary>
        ///     Method for adding of beams to OpenModel
        /// </summary>
        /// <param name="openModel">Created open model</param>
        /// <param name="connection">LORDEREL connection</param>
        /// <param name="conDescriptor">Tekla connection descriptor</param>
        public void AddBeamsToConnection(OpenModel openModel, ConnectionPoint connection,
            ConnectionDescriptor conDescriptor)
        {
            foreach (var assemblyBeam in conDescriptor.BeamJoints())
            {
                var beam = assemblyBeam.Beam;
                // The Tekla identifier is mapped through the conversion table to the open-model
                // member ID, which then selects the matching Member1D.
                var pos = ConversionMemberIdTable.GetOMId(beam.Identifier.ID.ToString());
                var member1D = openModel.Member1D.FirstOrDefault(m1d => m1d.Id == pos);

                // Only the first and last centre-line points are used, as the two ends of the
                // beam.
                var allPoints = beam.GetCentreLine(false);

                var firstPoint = allPoints[0] as Point;
                var lastPoint = allPoints[allPoints.Count - 1] as Point;

                // Either lookup may return null when no existing node lies at that end; a null end
                // simply cannot match the connection.
                var pt1 = FindExistingNode(firstPoint, openModel, 0);
                var pt2 = FindExistingNode(lastPoint, openModel, 0);
                var addBeam = false;
                if (pt1 != null)
                {
                    if (connection != null && connection.Node.Id == pt1.Id)
                    {
                        addBeam = true;
                    }
                }

                // The second end is checked only if the first did not already match, so a beam is
                // added at most once per call.
                if (!addBeam && pt2 != null)
                {
                    if (connection != null && connection.Node.Id == pt2.Id)
                    {
                        addBeam = true;
                    }
                }

                if (addBeam && connection != null)
                {
                    var cm = new ConnectedMember();
                    // The connected member reuses the Member1D's Id and references that member
                    // directly.
                    cm.Id = member1D.Id;
                    cm.MemberId = new ReferenceElement(member1D);
                    cm.IsContinuous = assemblyBeam.IsContinuous;
                    connection.ConnectedMembers.Add(cm);
                }
            }
        }

        #endregion

        #region cut

        /// <summary>
        /// Convert cut to LORDEREL cut and add to the beam
        /// </summary>
        private void AddCutPlanesFromBeam(BeamData beam, BeamSegment beamSegment, ConnectionDescriptor conDescriptor)
        {
            int i = 0;
            List<GeometricPlane> planes = beamSegment.GetContourPlane();
            foreach (GeometricPlane plane in planes)
            {
                // The counter only records whether any contour plane existed, which decides the
                // fallback below.
                i++;

                Plane3D tmpPlane = new Plane3D();

                System.Windows.Media.Media3D.Vector3D Vec = new System.Windows.Media.Media3D.Vector3D(plane.Normal.X, plane.Normal.Y, plane.Normal.Z);
                Vec.Normalize();
                // The origin is scaled by 0.001, so an X of 2500 becomes 2.5; the normal is not
                // scaled because it was normalized to unit length.
                System.Windows.Media.Media3D.Point3D origin = new System.Windows.Media.Media3D.Point3D(plane.Origin.X * 0.001, plane.Origin.Y * 0.001, plane.Origin.Z * 0.001);

                tmpPlane.PointOnPlane = origin;
                tmpPlane.NormalVector = Vec;

                AddCutFromPlane(tmpPlane, beam);
            }

            // With no contour planes, a cut is derived from the segment offset along its direction
            // instead.
            if (i == 0)
            {
                // Offsets smaller than 1e-09 count as zero, and then no cut is added.
                if (Math.Abs(beamSegment.Offset) >= 1e-09)
                {
                    System.Windows.Media.Media3D.Point3D pointIn3D = conDescriptor.Origin.Convert();
                    // The plane point is the connection origin moved along the segment direction
                    // by the offset. For example, origin (0,0,0), direction (1,0,0) and offset 300
                    // give (300,0,0), which is stored as (0.3,0,0).
                    System.Windows.Media.Media3D.Point3D globPoint = beamSegment.Offset * beamSegment.Direction + pointIn3D;

                    System.Windows.Media.Media3D.Point3D point3D = new System.Windows.Media.Media3D.Point3D();
                    point3D.X = globPoint.X * 0.001;
                    point3D.Y = globPoint.Y * 0.001;
                    point3D.Z = globPoint.Z * 0.001;

                    Plane3D segmentPlane = new Plane3D();

                    System.Windows.Media.Media3D.Vector3D segmentVec = new System.Windows.Media.Media3D.Vector3D();
                    segmentVec.X = beamSegment.Direction.X;
                    segmentVec.Y = beamSegment.Direction.Y;
                    segmentVec.Z = beamSegment.Direction.Z;

                    // The segment direction becomes the plane normal, so the cut is perpendicular
                    // to the segment.
                    segmentVec.Normalize();

                    segmentPlane.PointOnPlane = point3D;
                    segmentPlane.NormalVector = segmentVec;

                    AddCutFromPlane(segmentPlane, beam);
                }
            }
        }

        /// <summary>
        /// Copies the plane's point and normal component by component into open-model geometry
        /// types, since the input uses the WPF Media3D structs.
        /// </summary>
        private void AddCutFromPlane(Plane3D p, BeamData beam)
        {
            var cut = new CutData();

            System.Windows.Media.Media3D.Point3D vectPointOnPlane = p.PointOnPlane;

            var pt = new SyneLin.OpenModel.Geometry3D.Point3D();
            pt.X = vectPointOnPlane.X;
            pt.Y = vectPointOnPlane.Y;
            pt.Z = vectPointOnPlane.Z;
            cut.PlanePoint = pt;

            System.Windows.Media.Media3D.Vector3D n = p.NormalVector;

            var normal = new SyneLin.OpenModel.Geometry3D.Vector3D();
            normal.X = n.X;
            normal.Y = n.Y;
            normal.Z = n.Z;

            cut.NormalVector = normal;

            var cutlist = beam.Cuts;
            // The cut list is created on first use, so the beam never keeps a null list once any
            // cut is added.
            if (cutlist == null)
            {
                cutlist = new List<CutData>();
                beam.Cuts = cutlist;
            }

            // Cuts accumulate and are not checked for duplicates.
            cutlist.Add(cut);
        }
        #endregion
    }
}
