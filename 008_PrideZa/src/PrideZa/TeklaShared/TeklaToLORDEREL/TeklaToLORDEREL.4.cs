/*
 * Converts each child beam of a connection descriptor into LORDEREL open-model objects: a member,
 * a one-segment polyline and line segment, an element with cross-section, rotation and
 * eccentricities, plus beam data and any rebars. The integer Id mapped from the Tekla ID is reused
 * for the member, polyline, segment, element and connected-member record, which ties them
 * together. Geometry runs from the Tekla center line through point conversion into referenced
 * start and end points. The beam's local coordinate system becomes the segment's coordinate
 * system, and for rolled T sections it is turned over first. Beam data goes into the model's last
 * ConnectionData, and rebar shapes are numbered by a counter shared across all beams of one call.
 */
using System;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.TeklaShared.Descriptors;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        public void AddBeams(OpenModel openModel, ConnectionPoint connection, ConnectionDescriptor conDescriptor)
        {
            // Runs once per call, before any beam is read.
            InitConversion();
            // Counts rebars across every beam of this call, so rebar shape Ids keep rising from
            // one beam to the next.
            int count = 0;
            foreach (var beam in conDescriptor.ChildrenBeams)
            {
                // tekla info
                var teklaBeam = beam.CastedBeam;
                string profileName = teklaBeam.Profile.ProfileString;
                string material = teklaBeam.Material.MaterialString;
                string crossSectionName = Localization.TextFormat(Languages.Setup.Conversion_AddBeams_crossSectionName, profileName, material);
                // One cross-section is computed per beam and later referenced at both the begin
                // and the end of the element.
                var crossSection = CalculateCrossSection(openModel, teklaBeam);
                // tekla object to LORDEREL one
                // main data
                var openBeam = new Member1D();
                // This Id is shared by every object built for the beam below, and it is also the
                // key of the connected-member record.
                openBeam.Id = ConversionMemberIdTable.ToPointId(teklaBeam.Identifier.ID.ToString());
                string memberName = Localization.TextFormat(Languages.Setup.Conversion_AddBeams_MemberName, openBeam.Id.ToString());
                // create essential children
                //  polyline
                var centerLine = new PolyLine3D();
                centerLine.Id = openBeam.Id;
                //  line segment
                var centerLineSegment = new LineSegment3D();
                centerLineSegment.Id = openBeam.Id;
                // elevation
                var elevation = new Element1D();
                elevation.Id = openBeam.Id;
                elevation.Name = Localization.TextFormat(Languages.Setup.Conversion_AddBeams_ElementName, memberName);
                elevation.Segment = new ReferenceElement(centerLineSegment);
                openModel.PolyLine3D.Add(centerLine);
                openModel.LineSegment3D.Add(centerLineSegment);

                // Only the first and last points of the returned list are used, so any
                // intermediate points are ignored. A list with a single point gives the same start
                // and end point.
                var points = teklaBeam.GetCenterLine(false);
                var p1 = points[0] as global::Tekla.Structures.Geometry3d.Point;
                var p2 = points[points.Count - 1] as global::Tekla.Structures.Geometry3d.Point;
                var pp1 = CastPoint3DCivil2LORDEREL(p1, openModel);
                var pp2 = CastPoint3DCivil2LORDEREL(p2, openModel);
                centerLineSegment.StartPoint = new ReferenceElement(pp1);
                centerLineSegment.EndPoint = new ReferenceElement(pp2);

                // In the case of T-shaped beams, the local system is turned over and the offsets become eccentricities.
                if (crossSection is CrossSectionParameter cs && cs.CrossSectionType == CrossSectionType.RolledT)
                {
                    // Rotating by pi about local X reverses the Y and Z axes. This must happen
                    // before the axes are read into the segment's coordinate system below. The
                    // change is made on the descriptor's own object, so it remains after the call.
                    beam.LocalCoordinateSystem.Rotate(Math.PI, beam.LocalCoordinateSystem.AxisX);
                    // Holds the first parameter that MatchesName accepts when it is a
                    // ParameterDouble. Otherwise it is null and the extra Z shift below is
                    // skipped.
                    var thickness = cs.Parameters.Find(MatchesName) as ParameterDouble;
                    // The offsets are in millimetres and become metres here, with the sign
                    // reversed. For example, Dy = 150 gives -0.15 at that end.
                    elevation.EccentricityBeginZ = -(teklaBeam.StartPointOffset.Dy * 0.001);
                    elevation.EccentricityEndZ = -(teklaBeam.EndPointOffset.Dy * 0.001);
                    // Dz is halved as well as converted. For example, Dz = 200 gives -0.1.
                    elevation.EccentricityBeginY = -(teklaBeam.StartPointOffset.Dz * 0.001) / 2;
                    elevation.EccentricityEndY = -(teklaBeam.EndPointOffset.Dz * 0.001) / 2;
                    // Only a nonzero Dy moves the Z eccentricity at that end by a further half of the
                    // matched section parameter. With Dy = 150 and a value of 0.01, the result is -0.155.
                    if ((teklaBeam.StartPointOffset.Dy > 0 || teklaBeam.StartPointOffset.Dy < 0) && thickness != null)
                    {
                        elevation.EccentricityBeginZ = elevation.EccentricityBeginZ - thickness.Value / 2;
                    }
                    if ((teklaBeam.EndPointOffset.Dy > 0 || teklaBeam.EndPointOffset.Dy < 0) && thickness != null)
                    {
                        elevation.EccentricityEndZ = elevation.EccentricityEndZ - thickness.Value / 2;
                    }
                }

                //  coordsystem
                CoordSystemByVector coordSystemByVector = new CoordSystemByVector();
                var lcs = beam.LocalCoordinateSystem;
                coordSystemByVector.VecX = new Vector3D()
                {
                    X = lcs.AxisX.DirectionX,
                    Y = lcs.AxisX.DirectionY,
                    Z = lcs.AxisX.DirectionZ
                };
                coordSystemByVector.VecY = new Vector3D()
                {
                    X = lcs.AxisY.DirectionX,
                    Y = lcs.AxisY.DirectionY,
                    Z = lcs.AxisY.DirectionZ
                };
                coordSystemByVector.VecZ = new Vector3D()
                {
                    X = lcs.AxisZ.DirectionX,
                    Y = lcs.AxisZ.DirectionY,
                    Z = lcs.AxisZ.DirectionZ
                };
                centerLineSegment.LocalCoordinateSystem = coordSystemByVector;

                centerLine.Segments.Add(new ReferenceElement(centerLineSegment));
                // The beam's rotation is passed through unchanged as the element's rotation about
                // its axis.
                elevation.RotationRx = beam.Rotation;
                elevation.CrossSectionBegin = new ReferenceElement(crossSection);
                elevation.CrossSectionEnd = new ReferenceElement(crossSection);
                openModel.Element1D.Add(elevation);
                openBeam.Elements1D.Add(new ReferenceElement(elevation));
                openModel.Member1D.Add(openBeam);

                // Without a connection point the beam is still added to the model, but it is not
                // recorded as a connected member.
                if (connection != null)
                {
                    var connectedMember = new ConnectedMember()
                    {
                        Id = openBeam.Id,
                        MemberId = new ReferenceElement(openBeam),
                        IsContinuous = beam.IsContinuous
                    };
                    connection.ConnectedMembers.Add(connectedMember);
                }

                // Mirroring in Y is requested only for rolled angle sections.
                bool isMirrorY = false;
                if (crossSection is CrossSectionParameter cs1)
                {
                    if (cs1.CrossSectionType == CrossSectionType.RolledAngle)
                    {
                        isMirrorY = true;
                    }
                }

                var beamData = new BeamData()
                {
                    Id = openBeam.Id,
                    OriginalModelId = teklaBeam.Identifier.ID.ToString(),
                    IsAdded = false,
                    MirrorY = isMirrorY,
                    RefLineInCenterOfGravity = false,
                    AutoAddCutByWorkplane = true
                };

                // Only the start offset decides this. A rolled T with zero start Dy keeps the
                // reference line off the center of gravity even if its end Dy is nonzero.
                if (crossSection is CrossSectionParameter cs2 && cs2.CrossSectionType == CrossSectionType.RolledT && (teklaBeam.StartPointOffset.Dy > 0 || teklaBeam.StartPointOffset.Dy < 0))
                {
                    beamData.RefLineInCenterOfGravity = true;
                }

                if (connection != null)
                {
                    // An empty ConnectionData is created only when a connection point is given and
                    // the model has none yet. With no connection and no existing ConnectionData,
                    // beamData is built but not stored.
                    if (openModel.Connections.Count == 0)
                    {
                        openModel.Connections.Add(new SyneLin.OpenModel.Connection.ConnectionData());
                    }
                }
                // Cut planes are added to beamData before it is stored in the list.
                if (conDescriptor.ConnectionCheck != null)
                    AddCutPlanesFromBeam(beamData, beam, conDescriptor);
                if (openModel.Connections.Count > 0)
                {
                    // Beam data always goes to the most recently added ConnectionData.
                    var beams = openModel.Connections[openModel.Connections.Count - 1].Beams;
                    if (beams == null)
                    {
                        // The list is created on first use and then kept for later beams.
                        openModel.Connections[openModel.Connections.Count - 1].Beams = beams = new List<BeamData>();
                    }
                    beams.Add(beamData);
                }

                // rebars
                var rebars = GetRebarsForBeam(openModel, teklaBeam);
                // With two beams that have 2 and 3 rebars, the shapes get Ids 1 to 5 in order.
                for (int i = 0; i < rebars.Count; i++)
                {
                    // Each rebar is linked to the member as both its member reference and its
                    // reference member.
                    rebars[i].MemberRef = new ReferenceElement(openBeam);
                    rebars[i].ReferenceMember = new ReferenceElement(openBeam);
                    count++;
                    var shape = rebars[i].Shape.Element as RebarShape;
                    shape.Id = count;
                    openModel.RebarShape.Add(shape);
                    openModel.RebarGeneral.Add(rebars[i]);
                }
            }
        }
    }
}
