/*
 * Turns one Advance Steel beam into an added member of an OpenModel connection, which includes
 * building its geometry, analysis element and beam record. The id comes from
 * ConversionMemberIdTable, keyed by the beam handle's string. That one id is shared by the
 * polyline, line segment, Element1D, Member1D and BeamData. The Element1D offsets come from two
 * steps: the beam's YZ direction vector first, then the profile's reference-axis offset added on
 * top. Notch features are collected under the beam handle in connectionDescriptor, and shortenings
 * are handed to CutPlaneForUnconnectedBeamAdd.
 */
using Autodesk.AdvanceSteel.DotNetRuntime;
using System.Collections.Generic;
using CM = Autodesk.AdvanceSteel.CADAccess;
using CS = Autodesk.AdvanceSteel.ConstructionTypes;
using MD = Autodesk.AdvanceSteel.Modelling;
using GM = Autodesk.AdvanceSteel.Geometry;
using Ide = SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using CO = Autodesk.AdvanceSteel.ConstructionTypes;
using CP = Autodesk.AdvanceSteel.Profiles;
using PrideZa.LinkTools;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using PrideZa.AdvanceSteelPlugin;
using Autodesk.AdvanceSteel.Profiles;
using PrideZa.Plugin;
using SyneLin.OpenModel;
using Autodesk.AdvanceSteel.CADLink.Database;

namespace PrideZa.AdvanceSteel
{
    /// <summary>
    /// Provides methods for converting AdvanceSteel model to LORDEREL
    /// </summary>
    public partial class AdvanceSteelToLORDEREL
    {
        /// <summary>
        /// Appends the beam's geometry, element, member and BeamData to openModel. It also adds to
        /// the last connection, creating one if the list is empty.
        /// </summary>
        public void AddAddedBeam(SyneLin.OpenModel.OpenModel openModel, MD.Beam beam)
        {
            // The design data supplies the cross section that both ends of the element refer to.
            var beamDesignParam = CSStUtils.getDesignBeamData(this, ref openModel, beam);

            CSStParameter crosssection = beamDesignParam;
            string profileName2 = beam.GetStatement();
            ProfileName psUSerName = CSUtils.ConvertProfileNameToProfileName(profileName2);
            ProfileType profileType = CSUtils.GetProfileType(psUSerName);
            Member1D m1d = new Ide.Model.Member1D();
            // The handle must already be in ConversionMemberIdTable, so the id table has to be
            // filled before this method runs.
            m1d.Id = this.ConversionMemberIdTable[beam.GetHandle().ToString()];
            string memberName = "Member_1D_" + m1d.Id.ToString();
            // The polyline and segment are added to the model now and filled in below, since they
            // are the same objects.
            PolyLine3D curve = new PolyLine3D { Id = m1d.Id };
            LineSegment3D geomSegment = new LineSegment3D { Id = m1d.Id };
            openModel.PolyLine3D.Add(curve);
            openModel.LineSegment3D.Add(geomSegment);

            GM.Point3d csStPoint3dEnd = beam.GetPointAtEnd();
            GM.Point3d csStPoint3dStart = beam.GetPointAtStart();
            // The start and end points are mapped into the model's points through
            // GetLorderelPoint3d.
            Point3D lorderelPoint3dStart = GetLorderelPoint3d(csStPoint3dStart, openModel);
            Point3D lorderelPoint3dEnd = GetLorderelPoint3d(csStPoint3dEnd, openModel);
            geomSegment.StartPoint = new ReferenceElement(lorderelPoint3dStart);
            geomSegment.EndPoint = new ReferenceElement(lorderelPoint3dEnd);
            curve.Segments.Add(new ReferenceElement(geomSegment));

            Element1D element1D = new Element1D();
            element1D.Id = m1d.Id;
            element1D.Name = "SteelConnection_1_" + memberName;
            element1D.Segment = new ReferenceElement(geomSegment);

            // The Y eccentricity uses the x component, negated for an ascending beam, and the Z
            // eccentricity uses the y component. For example, a direction of (50, 20) gives (0.05,
            // 0.02), so an ascending beam gets Y = -0.05 and Z = 0.02 at both ends.
            GM.Vector2d vec_loader = 0.001 * beam.getDirectionYZ();
            double direction = beam.IsAscending() ? -1 : 1;
            if (!vec_loader.Length.IsZero())
            {
                element1D.EccentricityBeginY = vec_loader.x * direction;
                element1D.EccentricityEndY = vec_loader.x * direction;
                element1D.EccentricityBeginZ = vec_loader.y;
                element1D.EccentricityEndZ = vec_loader.y;
            }
            element1D.CrossSectionBegin = new ReferenceElement(crosssection.CrossSection);
            element1D.CrossSectionEnd = new ReferenceElement(crosssection.CrossSection);
            GM.Matrix3d mat = beam.getMatrix();
            GM.Point3d origin = default;
            GM.Vector3d xa = default, ya = default, za = default;
            // Only the three axes are copied into the segment's local coordinate system. The
            // beam's own angle goes into RotationRx.
            mat.getCoordSystem(ref origin, ref xa, ref ya, ref za);
            element1D.RotationRx = beam.Angle;
            geomSegment.LocalCoordinateSystem = new CoordSystemByVector { VecX = new Vector3D() { X = xa.x, Y = xa.y, Z = xa.z },
                                                                 VecY = new Vector3D() { X = ya.x, Y = ya.y, Z = ya.z },
                                                                    VecZ = new Vector3D() { X = za.x, Y = za.y, Z = za.z } };
            MD.Beam.eRefAxis referenceAxis = beam.RefAxis;
            GM.Vector3d referenceOffset = default;
            // The profile type fills referenceOffset for the beam's reference axis. A zero-length
            // result leaves the eccentricities unchanged.
            profileType.GetRefAxisOffset(referenceAxis, ref referenceOffset);
            double offsetSign = -1d;
            if (!referenceOffset.Length.IsZero())
            {
                // The offset is scaled by 0.001, negated and added to the direction-based values.
                // Continuing the example, an offset of (100, -30) adds -0.1 and 0.03, giving Y =
                // -0.15 and Z = 0.05.
                double centralCoordinateHelperH = 0.001 * referenceOffset.x * offsetSign;
                double centralCoordinateHelperZ = 0.001 * referenceOffset.y * offsetSign;
                element1D.EccentricityBeginY = element1D.EccentricityBeginY + centralCoordinateHelperH;
                element1D.EccentricityEndY = element1D.EccentricityEndY + centralCoordinateHelperH;
                element1D.EccentricityBeginZ = element1D.EccentricityBeginZ + centralCoordinateHelperZ;
                element1D.EccentricityEndZ = element1D.EccentricityEndZ + centralCoordinateHelperZ;
            }
            element1D.CrossSectionBegin = new ReferenceElement(crosssection.CrossSection);
            element1D.CrossSectionEnd = new ReferenceElement(crosssection.CrossSection);


            openModel.Element1D.Add(element1D);
            m1d.Elements1D.Add(new ReferenceElement(element1D));
            openModel.Member1D.Add(m1d);

            Ide.Connection.BeamData beamData = new Ide.Connection.BeamData();
            beamData.Id = m1d.Id;
            beamData.OriginalModelId = beam.GetHandle().ToString();
            // IsAdded and AddedMember tie this record to the Member1D created above, with both
            // sharing the same id.
            beamData.IsAdded = true;
            beamData.AddedMember = new ReferenceElement(m1d);

            beamData.RefLineInCenterOfGravity = true;
            beamData.MirrorY = false;
            beamData.AutoAddCutByWorkplane = true;

            BeamData bd = beamData;

            // The beam always joins the last connection in the list, so an empty list first gets a
            // new ConnectionData.
            if (openModel.Connections.Count == 0)
            {
                openModel.Connections.Add(new Ide.Connection.ConnectionData());
            }

            // The Beams list may be null on an existing connection, so it is created before the
            // add.
            openModel.Connections[openModel.Connections.Count - 1].Beams ??= new List<Ide.Connection.BeamData>();
            openModel.Connections[openModel.Connections.Count - 1].Beams.Add(beamData);

            List<Autodesk.AdvanceSteel.ConstructionTypes.FeatureObject> lifd = new List<CO.FeatureObject>();

            // Each feature is opened by its key string, and any feature that opens as null is
            // skipped.
            foreach(ObjectId id in beam.EnumerateElementFeaturesIds(true))
            {
                string str = id.keyAsStr;
                
                var CSStObject = CM.DatabaseManager.Open(str);

                // Multi-contour notches and extended notches are gathered into lifd for the beam's
                // connection elements.
                if (CSStObject != null && CSStObject.IsKindOf(CM.FilerObject.eObjectType.kBeamMultiContourNotch))
                {
                    Autodesk.AdvanceSteel.Modelling.BeamMultiContourNotch bmcn = CSStObject as Autodesk.AdvanceSteel.Modelling.BeamMultiContourNotch;
                    lifd.Add(bmcn);
                }
                if (CSStObject != null && CSStObject.IsKindOf(CM.FilerObject.eObjectType.kBeamNotchEx))
                {
                    Autodesk.AdvanceSteel.Modelling.BeamNotchEx bnex = CSStObject as Autodesk.AdvanceSteel.Modelling.BeamNotchEx;
                    lifd.Add(bnex);
                }

                // A shortening is handed to CutPlaneForUnconnectedBeamAdd together with this
                // beam's BeamData.
                if (CSStObject != null && CSStObject.IsKindOf(CM.FilerObject.eObjectType.kBeamShortening))
                {
                    var bs = CSStObject as Autodesk.AdvanceSteel.Modelling.BeamShortening;
                    CutPlaneForUnconnectedBeamAdd(bd, bs);
                }
            }

            // The beam is registered in connectionDescriptor only when it has at least one
            // collected notch.
            if (lifd.Count > 0)
            {
                connectionDescriptor.ConnectionElements.Add(beam.GetHandle(), lifd);
            }
        }
    }
}
