/*
 * For each member segment of a connection descriptor, this builds one open-model member chain: a
 * polyline and a line segment between the beam's centre-line end points, an element that
 * references the beam's cross-section at both ends, and the member that owns that element. It then
 * adds a beam record for the member to the last connection in the model. Lengths are the Tekla
 * point distances scaled by 0.001, and each line segment's local coordinate system is copied from
 * the segment's matrix.
 */
using System.Collections;
using System.Collections.Generic;
using App.Singletons;
using Tekla.Structures.Model;
using CM = SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry3D;
using Tekla.Structures.Geometry3d;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel;
using PrideZa.TeklaShared.Descriptors;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        private void ExportBeams(SyneLin.OpenModel.OpenModel openModel, ConnectionDescriptor descr)
        {
            foreach (SegmentData segment in descr.members)
            {
                Beam memberBeam = segment.Beam;
                SyneLin.OpenModel.CrossSection.CrossSection crossex = this.GetCrossSection(openModel, memberBeam);
                CM.Member1D memberBeam1D = new CM.Member1D();
                // The Tekla identifier is reused as the Id of the member, polyline, line segment,
                // element and beam record, so all the objects for one beam share it.
                memberBeam1D.Id = memberBeam.Identifier.ID;
                string id = ResourceStrings.GetString(7106) + memberBeam1D.Id.ToString();

                PolyLine3D polyLine3D = new PolyLine3D();
                polyLine3D.Id = memberBeam1D.Id;
                LineSegment3D lineSegment3D = new LineSegment3D();
                lineSegment3D.Id = memberBeam1D.Id;
                CM.Element1D element1D = new CM.Element1D();
                element1D.Id = memberBeam1D.Id;
                element1D.Name = ResourceStrings.GetString(7121) + id;
                element1D.Segment = new ReferenceElement(lineSegment3D);

                openModel.PolyLine3D.Add(polyLine3D);
                openModel.LineSegment3D.Add(lineSegment3D);

                Point start = memberBeam.StartPoint;
                Point end = memberBeam.EndPoint;
                // This first holds the distance between the beam's reference points, and it is
                // kept only in the branch below.
                segment.Length = 0.001 * new Vector(end - start).GetLength();

                // The start and end points are reassigned from the first and last centre-line
                // points, so the exported line segment follows the centre line, not the reference
                // points.
                ArrayList centerLine = memberBeam.GetCenterLine(true);
                start = centerLine[0] as Point;
                end = centerLine[centerLine.Count - 1] as Point;
                double centerLineLength = 0.001 * new Vector(end - start).GetLength();

                // The longer reference length is kept only for beams whose name equals this
                // resource string; any other beam takes the centre-line length.
                if (segment.Length > centerLineLength && memberBeam.Name == ResourceStrings.GetString(7124))
                {
                    // For example, a reference length of 4.0 and a centre line of 3.0 give length
                    // 4.0, extension 1.0, begin eccentricity 1.0 and end eccentricity 0.5.
                    double extension = segment.Length - centerLineLength;
                    element1D.EccentricityBeginX = extension;
                    element1D.EccentricityEndX = extension / 2d;
                }
                else
                {
                    // Here the reference length is not longer than the centre line, or the name
                    // does not match, so the centre-line length replaces it.
                    segment.Length = centerLineLength;
                }

                Point3D startPoint = this.CreatePoint3D(start, openModel);
                Point3D endPoint = this.CreatePoint3D(end, openModel);

                lineSegment3D.StartPoint = new ReferenceElement(startPoint);
                lineSegment3D.EndPoint = new ReferenceElement(endPoint);

                CI.Geometry3D.Matrix44 localSystem = segment.LocalSystem;

                // Each axis direction of the segment's matrix is copied component by component
                // into a vector-based coordinate system.
                var csa = new CoordSystemByVector();
                CI.Geometry3D.Vector3D axisX = localSystem.AxisX;
                csa.VecX = new Vector3D() { X = axisX.DirectionX, Y = axisX.DirectionY, Z = axisX.DirectionZ };
                CI.Geometry3D.Vector3D axisY = localSystem.AxisY;
                csa.VecY = new Vector3D() { X = axisY.DirectionX, Y = axisY.DirectionY, Z = axisY.DirectionZ };
                CI.Geometry3D.Vector3D axisZ = localSystem.AxisZ;
                csa.VecZ = new Vector3D() { X = axisZ.DirectionX, Y = axisZ.DirectionY, Z = axisZ.DirectionZ };
                lineSegment3D.LocalCoordinateSystem = csa;

                polyLine3D.Segments.Add(new ReferenceElement(lineSegment3D));
                element1D.RotationRx = segment.Rotation;
                element1D.CrossSectionBegin = new ReferenceElement(crossex);
                element1D.CrossSectionEnd = new ReferenceElement(crossex);
                openModel.Element1D.Add(element1D);
                memberBeam1D.Elements1D.Add(new ReferenceElement(element1D));
                openModel.Member1D.Add(memberBeam1D);

                bool isAngle = false;
                // Only a parametric cross-section of the rolled-angle type sets the flag, which is
                // then stored as MirrorY on the beam record.
                if (crossex is CrossSectionParameter parCS && parCS.CrossSectionType == CrossSectionType.RolledAngle)
                {
                    isAngle = true;
                }

                BeamData data0 = new BeamData();
                data0.Id = memberBeam1D.Id;
                data0.Name = memberBeam.Identifier.ID.ToString();
                data0.IsAdded = true;
                data0.AddedMember = new ReferenceElement(memberBeam1D);
                data0.IsNegativeObject = false;
                data0.RefLineInCenterOfGravity = true;
                data0.OriginalModelId = segment.OriginalModelId;
                data0.MirrorY = isAngle;
                // This takes the final segment length, so it is either the centre-line length or
                // the longer kept reference length.
                data0.AddedMemberLength = segment.Length;

                // At least one connection must exist, because the beam record is always placed in
                // the last connection.
                if (openModel.Connections.Count == 0)
                {
                    openModel.Connections.Add(new ConnectionData());
                }

                // The cut planes are added to the record before it joins the connection's beam
                // list.
                this.AddBeamCutPlanes(data0, segment, descr);
                List<BeamData> val = openModel.Connections[openModel.Connections.Count - 1].Beams;
                // The beam list is created on first use when the last connection has none.
                if (val == null)
                {
                    List<BeamData> element;
                    openModel.Connections[openModel.Connections.Count - 1].Beams = (element = new List<BeamData>());
                    val = element;
                }

                val.Add(data0);
            }
        }
    }
}
