/*
 * Converts one Advance Steel beam into open-model objects and registers it with the shared
 * connection state. It builds a member, a polyline and a line segment tied to existing model
 * points, and a 1D element carrying the cross section, eccentricities and local axes; when a
 * connection point is given it also records the beam as a connected member. The beam's data is
 * appended to the last connection record, notch features are stored in connectionDescriptor, and
 * shortenings are turned into cuts. The beam is then removed from the descriptor's pending beams.
 */
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.Topology;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.AdvanceSteel.Extensions;
using PrideZa.AdvanceSteel.Tools;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.LinkTools;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        /// <summary>
        /// The connection may be null, which skips the connected-member entry and leaves the node
        /// position at the default point; isAdded is copied unchanged into the beam data.
        /// </summary>
        public void AddBeam(OpenModel openModel, Beam beam, ConnectionPoint connection, bool isAdded = false)
        {
            var crossSectionParameter = this.GetOrCreateCrossSection(ref openModel, beam);

            var profileType = StClassifications.GetStProfileType(StClassifications.GetStSectionClassification(beam.ProfileSectionName));

            var member = new Member1D();

            // The beam's unique id maps to a stable member id, and that id is reused for the
            // polyline, segment, element, connected member and beam data so they can be matched to
            // each other.
            member.Id = ConversionMemberIdTable.GetOrCreateLorderelId(beam.GetUniqueId().ToString());

            string memberName = "<member>" + member.Id.ToString();

            var polyline1 = new PolyLine3D();
            polyline1.Id = member.Id;

            var lineSegment3D = new LineSegment3D();
            lineSegment3D.Id = member.Id;

            openModel.PolyLine3D.Add(polyline1);
            openModel.LineSegment3D.Add(lineSegment3D);

            var point1 = beam.StartPoint;
            var point2 = beam.EndPoint;

            // The segment runs from the beam's end point to its start point. Both points are
            // resolved to ids of model points through GetIdByPoint3d.
            lineSegment3D.StartPoint = new ReferenceElement(this.GetIdByPoint3d(point2, openModel));
            lineSegment3D.EndPoint = new ReferenceElement(this.GetIdByPoint3d(point1, openModel));

            polyline1.Segments.Add(new ReferenceElement(lineSegment3D));

            var beamElement = new Element1D();
            beamElement.Id = member.Id;
            beamElement.Name = "<element>" + memberName;
            beamElement.Segment = new ReferenceElement(lineSegment3D);

            var beamBottomPoint = new Point3D();

            // Picks the model point whose id equals the connection node's id; if several match,
            // the last one wins, and with no connection or no match the freshly created point is
            // kept.
            foreach (var p in openModel.Point3D)
            {
                if (connection != null && p.Id == connection.Node.Id)
                    beamBottomPoint = p;
            }
            // Model points are stored in metres, so dividing by 0.001 gives millimetres to match
            // the beam's coordinates; for example 1.2 m becomes 1200.
            var beamBottomPointPosition = new Point3d(beamBottomPoint.X / 0.001, beamBottomPoint.Y / 0.001, beamBottomPoint.Z / 0.001);

            var distBegin = (beam.StartPoint - beamBottomPointPosition).Length;
            var distEnd = (beam.EndPoint - beamBottomPointPosition).Length;

            beamBottomPointPosition.Dispose();

            var isFixed = false;
            // The beam counts as continuous through the node only if the node lies more than three
            // times the profile height and width from both ends. With height 300 and width 150,
            // both distances must exceed 900.
            if (distBegin > 3 * profileType.GetGeneralParameter(ProfileType.eCommonData.kHeight) &&
                distBegin > 3 * profileType.GetGeneralParameter(ProfileType.eCommonData.kWidth) &&
                distEnd > 3 * profileType.GetGeneralParameter(ProfileType.eCommonData.kHeight) &&
                distEnd > 3 * profileType.GetGeneralParameter(ProfileType.eCommonData.kWidth))
            {
                isFixed = true;
            }

            // Offsets are scaled from millimetres to metres, and a mirrored cross section flips
            // the sign of the Y part, so an X offset of 50 becomes -0.05.
            var offsets = 0.001 * beam.Offsets;
            var offsetsLength = offsets.Length;
            var orientFactor = beam.IsCrossSectionMirrored ? -1.0 : 1.0;

            // Eccentricities are written only for a non-zero offset, and begin and end always get
            // the same values.
            if (!GeomLib.IsZero(offsetsLength))
            {
                beamElement.EccentricityBeginY = offsets.X * orientFactor;
                beamElement.EccentricityEndY = offsets.X * orientFactor;

                beamElement.EccentricityBeginZ = offsets.Y;
                beamElement.EccentricityEndZ = offsets.Y;
            }

            beamElement.CrossSectionBegin = new ReferenceElement(crossSectionParameter.CrossSection);
            beamElement.CrossSectionEnd = new ReferenceElement(crossSectionParameter.CrossSection);

            // The axes of the physical coordinate system at the start become the segment's local
            // coordinate system; the origin is not used.
            beam.PhysCSStart.GetCoordSystem(out var origin, out var xAxisDirection, out var yAxisDirection, out var zAxisDirection);

            beamElement.RotationRx = beam.Angle;

            var chepTransform = new CoordSystemByVector();

            var xAxis = new Vector3D();
            xAxis.X = xAxisDirection.X;
            xAxis.Y = xAxisDirection.Y;
            xAxis.Z = xAxisDirection.Z;

            var yAxis = new Vector3D();
            yAxis.X = yAxisDirection.X;
            yAxis.Y = yAxisDirection.Y;
            yAxis.Z = yAxisDirection.Z;

            var zAxis = new Vector3D();
            zAxis.X = zAxisDirection.X;
            zAxis.Y = zAxisDirection.Y;
            zAxis.Z = zAxisDirection.Z;

            chepTransform.VecX = xAxis;
            chepTransform.VecY = yAxis;
            chepTransform.VecZ = zAxis;

            lineSegment3D.LocalCoordinateSystem = chepTransform;

            // The joint-position offset is negated and converted to metres, then added on top of
            // any eccentricity set above. For example, an offset X of 100 adds -0.1 to Y.
            var offsetZ = -1.0;

            profileType.GetOrientToCADLengths(beam.JointPosition, out var offset);

            if (!GeomLib.IsZero(offset.Length))
            {
                double offsetYMeters = 0.001 * offset.X * offsetZ;
                double offsetZMeters = 0.001 * offset.Y * offsetZ;

                beamElement.EccentricityBeginY = beamElement.EccentricityBeginY + offsetYMeters;
                beamElement.EccentricityEndY = beamElement.EccentricityEndY + offsetYMeters;

                beamElement.EccentricityBeginZ = beamElement.EccentricityBeginZ + offsetZMeters;
                beamElement.EccentricityEndZ = beamElement.EccentricityEndZ + offsetZMeters;
            }

            beamElement.CrossSectionBegin = new ReferenceElement(crossSectionParameter.CrossSection);
            beamElement.CrossSectionEnd = new ReferenceElement(crossSectionParameter.CrossSection);

            // The element is added to the model before the member references it, and the member is
            // added after it holds that reference.
            openModel.Element1D.Add(beamElement);

            member.Elements1D.Add(new ReferenceElement(beamElement));

            openModel.Member1D.Add(member);

            ConnectedMember connectedMember = null;
            // IsContinuous takes the distance test result, so a node near either beam end gives a
            // non-continuous member.
            if (connection != null)
            {
                connectedMember = new ConnectedMember();
                connectedMember.Id = member.Id;
                connectedMember.MemberId = new ReferenceElement(member);

                connectedMember.IsContinuous = isFixed;

                connection.ConnectedMembers.Add(connectedMember);
            }

            // OriginalModelId keeps the Advance Steel unique id so the beam data can be traced
            // back to its source beam.
            var beamData = new BeamData()
            {
                Id = member.Id,
                OriginalModelId = beam.GetUniqueId().ToString(),
                IsAdded = isAdded,
                MirrorY = false,
                RefLineInCenterOfGravity = true,
                AutoAddCutByWorkplane = true,
            };

            // Guarantees at least one connection record, so the following block always runs and
            // the beam is added to the last record.
            if (openModel.Connections.Count == 0)
            {
                openModel.Connections.Add(new ConnectionData());
            }

            if (openModel.Connections.Count > 0)
            {
                var beams = openModel.Connections[openModel.Connections.Count - 1].Beams;
                if (beams == null)
                {
                    // A record without a beam list gets a new list, stored back on the record,
                    // before the beam data is added.
                    openModel.Connections[openModel.Connections.Count - 1].Beams = beams = new List<BeamData>();
                }

                beams.Add(beamData);
            }

            // Walks the beam's features, collecting multi-contour notches and notches into one
            // list and handling shortenings separately.
            var features = beam.GetFeatures(true);
            var bn = new List<FeatureObject>();

            var pointBegin = beam.StartPoint;
            var pointEnd = beam.EndPoint;

            foreach (var objectId in features)
            {
                var entity = EntityTools.GetEntityById(objectId);
                if (entity != null)
                {
                    if (entity.IsKindOf(FilerObject.eObjectType.kBeamMultiContourNotch))
                    {
                        var filerObject = entity as BeamMultiContourNotch;

                        bn.Add(filerObject);
                    }
                }

                if (entity != null)
                {
                    if (entity.IsKindOf(FilerObject.eObjectType.kBeamNotchEx))
                    {
                        var filerObject = entity as BeamNotchEx;

                        bn.Add(filerObject);
                    }
                }

                if (entity != null && entity.IsKindOf(FilerObject.eObjectType.kBeamShortening))
                {
                    // Without a connection, or with no matching node, the reference point stays at
                    // the origin.
                    var point = new Point3d(0, 0, 0);

                    foreach (var p in openModel.Point3D)
                    {
                        if (connection != null && p.Id == connection.Node.Id)
                        {
                            point = new Point3d(p.X / 0.001, p.Y / 0.001, p.Z / 0.001);

                            break;
                        }
                    }

                    var dEnd = point.DistanceTo(pointEnd);
                    var dBegin = point.DistanceTo(pointBegin);

                    // The beam end nearer the node is chosen; with dBegin 200 and dEnd 5800 it is
                    // the start, and equal distances choose the end.
                    var jt = dBegin < dEnd
                        ? Beam.eEnd.kStart
                        : Beam.eEnd.kEnd;

                    var shortening = entity as BeamShortening;
                    // A shortening becomes a cut only when it lies on the end nearest the
                    // connection node.
                    if (jt == shortening.End)
                    {
                        AddCut(beamData, shortening);
                    }
                }
            }

            // Notch lists are stored under the beam's unique id only when at least one notch was
            // found.
            if (bn.Count > 0)
            {
                connectionDescriptor.BeamFeatures.Add(beam.GetUniqueId(), bn);
            }

            // Removing the beam marks it as converted in the descriptor's pending beams.
            connectionDescriptor.AdvanceSteelBeams.Remove(beam);
        }
    }
}
