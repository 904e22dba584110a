/*
 * Builds a ConnectionDescriptor for one connection of an OpenModel by matching its beam records to
 * design members of a structural model, then adding added beams, negative members, plates, folded
 * plates, bolt grids, anchors and cut-beam-by-beam items. Create is the entry point: it names the
 * connection, resolves the main node, and inside a storage transaction first grows the shared
 * ConnectionBoundingBox, because AddBeamToDescriptor later uses that box to decide which beam end
 * meets the joint. Every Add step both reads and grows the same box, so their call order changes
 * the results. AddWeldDescriptors is a separate entry point that turns each weld's list of part
 * ids into one WeldDescriptor per pair of parts, resolving ids through the descriptor's PltIdMap
 * and BeamIdMap.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using System;
using System.Collections.Generic;
using SyneLin.OpenModel.Model;
using GALVENO.StructModel.Structure;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using LineSegment3D = CI.Geometry3D.LineSegment3D;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Media3D = System.Windows.Media.Media3D;
using OpenPoint3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Segment3D = CI.Geometry3D.Segment3D;
using Member1D = SyneLin.OpenModel.Model.Member1D;
using Element1D = SyneLin.OpenModel.Model.Element1D;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using Material = SyneLin.OpenModel.Material.Material;
using PrideZa.Services;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// Class responsible for converting OpenModel to ConnectionDescriptor
    /// </summary>
    internal class ConnectionDescriptorFactory
    {
        /// <summary>
        /// Returns the line element, across all IMember1D members of the design member, whose
        /// segment lies closest to the point. If no element has a line segment, it falls back to
        /// the first element of the first member, provided that member is an IMember1D with
        /// elements; otherwise it returns null.
        /// </summary>
        private static IElement1D GetNearestElement(IDesignMember designMember, Point3D point)
        {
            // Starting at MaxValue means the first line element found always becomes the first
            // candidate.
            var dist = double.MaxValue;

            IElement1D element = null;

            foreach (var member in designMember.Members.OfType<IMember1D>())
            {
                foreach (var elem in member.Elements1D)
                {
                    // Elements whose segment is not an ILineSegment3D are never measured, so they
                    // can only be returned through the fallback below.
                    if (elem.Segment is ILineSegment3D lineElement)
                    {
                        var newDist = GeomOperation.Distance(lineElement, point);
                        // The comparison is strict, so when two elements are equally close the one
                        // met first in member and element order is kept.
                        if (newDist < dist)
                        {
                            dist = newDist;
                            element = elem;
                        }
                    }
                }
            }

            // Reached only when no element had a line segment, for example a member built only
            // from curved segments, or a design member with no IMember1D members.
            if (element == null)
            {
                if (designMember.Members.Count > 0)
                {
                    if (designMember.Members[0] is IMember1D member && member.Elements1D.Count > 0)
                    {
                        element = member.Elements1D[0];
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Returns the element's axis with both ends shifted by the begin and end eccentricities.
        /// Each eccentricity is given in the element's local axes at position 0 and is rotated into
        /// global axes before being added, so an eccentricity of (0, 0, 0.1) on an element whose
        /// local z matches global Z raises that end by 0.1.
        /// </summary>
        private static LineSegment3D CreateLineFromElementWithEccentricities(IElement1D element)
        {
            var lcs = element.GetCentroidalLcsOnPosition(0);
            // Clearing the origin makes TransformToGCS rotate the eccentricity vector only; with
            // the origin kept it would also be moved by the element's position and the ends would
            // be shifted twice.
            lcs.Origin = new Point3D();

            var l = element.Segment;
            var ecoForceMemberBegin = new Vector3D(element.EccentricityBeginX, element.EccentricityBeginY, element.EccentricityBeginZ);
            var ecoForceMemberEnd = new Vector3D(element.EccentricityEndX, element.EccentricityEndY, element.EccentricityEndZ);

            var pb = GeomOperation.Add(l.StartPoint, lcs.TransformToGCS(ecoForceMemberBegin));
            var pe = GeomOperation.Add(l.EndPoint, lcs.TransformToGCS(ecoForceMemberEnd));

            return new LineSegment3D(pb, pe);
        }

        /// <summary>
        /// Picks the element that touches the joint from ConnectedEnd: the first element of the
        /// first member for eStart, the last element of the last member for eEnd, and the element
        /// nearest the main connection point for eMid. It then stores the element's rotation, its
        /// local matrix with eccentricities, and the offset from the main connection point to the
        /// beam's eccentric axis at that position, expressed in the beam's local axes.
        /// </summary>
        private static void SetBeamGeometry(IDesignMember beam, ref BeamDescriptor beamDescriptor, ConnectionDescriptor descriptor)
        {
            IElement1D element;
            switch (beamDescriptor.ConnectedEnd)
            {
                case BeamEnd.eStart:
                    // The as-cast result is dereferenced directly, so for eStart and eEnd the
                    // chosen member has to be an IMember1D with at least one element.
                    element = ((beam.Members[0] as GALVENO.StructModel.Structure.IMember1D).Elements1D[0]);
                    break;
                case BeamEnd.eEnd:
                    element = ((beam.Members.Last() as GALVENO.StructModel.Structure.IMember1D).Elements1D).Last();
                    break;
                case BeamEnd.eMid:
                    // A beam met in its middle is treated as running through the joint, which is
                    // what IsContinuous records.
                    beamDescriptor.IsContinuous = true;
                    element = GetNearestElement(beam, descriptor.MainConnectionPoint);
                    break;
                default:
                    // Any BeamEnd value other than the three handled ones stops the import with an
                    // exception.
                    throw new System.NotImplementedException();
            }

            beamDescriptor.RotationX = element.RotationRx;

            LineSegment3D lineSegment = CreateLineFromElementWithEccentricities(element);

            // This matrix comes from the eccentricity-aware variant, unlike the plain one used for
            // the axis in CreateLineFromElementWithEccentricities; it is stored and later used to
            // express the eccentricity in local axes.
            var transformationMatrix = element.GetCentroidalLcsOnPositionWithEccentricities(0);
            transformationMatrix.Origin = new Point3D();

            beamDescriptor.LcsOriginalMatrix = transformationMatrix;
            beamDescriptor.RotationX = element.RotationRx;

            double relativePosition;
            if (beamDescriptor.ConnectedEnd == BeamEnd.eStart)
            {
                relativePosition = 0.0;
            }
            else if (beamDescriptor.ConnectedEnd == BeamEnd.eEnd)
            {
                relativePosition = 1.0;
            }
            else
            {
                // For eMid the relative position is the projection of the joint onto the eccentric
                // axis: the scalar from the | operator, read as the distance along the unit
                // direction, is divided by the axis length, so a joint whose projection lies 3
                // along a 10-long axis gives 0.3.
                var elementVector = GeomOperation.Subtract(lineSegment.EndPoint, lineSegment.StartPoint).Normalize;
                var pointVector = GeomOperation.Subtract(descriptor.MainConnectionPoint, lineSegment.StartPoint);

                relativePosition = (elementVector | pointVector) / GeomOperation.GetLength(lineSegment);
            }

            var point = GeomOperation.GetLinearPoint(lineSegment.StartPoint, lineSegment.EndPoint, relativePosition);
            // Vector from the main connection point to the matching point on the axis. For eStart
            // with the axis start at main point + (0, 0, 0.1), the result is (0, 0, 0.1) in global
            // axes before the local transform.
            var eccentricityVector = GeomOperation.Subtract(point, descriptor.MainConnectionPoint);

            var ecc = new Vector3D(eccentricityVector.DirectionX, eccentricityVector.DirectionY, eccentricityVector.DirectionZ);
            // The eccentricity is stored in the beam's local axes, so EccentricityX, Y and Z
            // follow the member's orientation rather than the global axes.
            ecc = transformationMatrix.TransformToLCS(ecc);

            beamDescriptor.EccentricityX = ecc.DirectionX;
            beamDescriptor.EccentricityY = ecc.DirectionY;
            beamDescriptor.EccentricityZ = ecc.DirectionZ;
        }

        /// <summary>
        /// Sets geometry for an added or negative member using only OpenModel data: its length,
        /// local matrix, begin eccentricities, rotation and an insert point. It reads StartPoint,
        /// EndPoint and ConnectedEnd already on the descriptor, so callers fill those first. The
        /// member with the beam's AddedMember id must exist and have at least one element, since
        /// neither lookup result is checked.
        /// </summary>
        private static void SetAddedBeamGeometry(BeamData beam, ref BeamDescriptor beamDescriptor, ConnectionDescriptor descriptor, OpenModel openModel)
        {
            Member1D member = openModel.Member1D.Find(c => c.Id == beam.AddedMember.Id);
            Element1D element = (Element1D)openModel.GetObject(member.Elements1D[0]);

            SyneLin.OpenModel.Geometry3D.LineSegment3D lineSegment = (SyneLin.OpenModel.Geometry3D.LineSegment3D)openModel.GetObject(element.Segment);

            var startPoint = beamDescriptor.StartPoint;
            var endPoint = beamDescriptor.EndPoint;

            // A positive stored length wins; zero or a negative value falls back to the straight
            // distance between start and end points.
            if (beam.AddedMemberLength > 0)
                beamDescriptor.Length = beam.AddedMemberLength;
            else
                beamDescriptor.Length = (endPoint - startPoint).ToMediaVector().Length;

            if (lineSegment.LocalCoordinateSystem is SyneLin.OpenModel.Geometry3D.CoordSystemByPoint lcspoint)
            {
                // The OpenModel in-plane value is converted to the geometry library's enum by
                // name, so the two enums need matching member names or Enum.Parse throws.
                var inPlane = (CI.Geometry3D.Plane)Enum.Parse(typeof(CI.Geometry3D.Plane), lcspoint.InPlane.ToString());
                var lcs = new CI.Geometry3D.CoordSystemByPoint(new Point3D(lcspoint.Point.X, lcspoint.Point.Y, lcspoint.Point.Z), inPlane);
                // The matrix is built from the global origin toward the start point, using the
                // stored point and in-plane setting to fix the rotation.
                beamDescriptor.LcsOriginalMatrix = lcs.GetCoordinateSystemMatrix(new Point3D(0, 0, 0), new Point3D(startPoint.X, startPoint.Y, startPoint.Z));
            }
            else
            {
                // Any local system that is not by point is cast straight to the by-vector form, so
                // a third kind of system would raise an InvalidCastException here.
                var lcsVector = (SyneLin.OpenModel.Geometry3D.CoordSystemByVector)lineSegment.LocalCoordinateSystem;
                beamDescriptor.LcsOriginalMatrix = new CI.Geometry3D.Matrix44
                {
                    AxisX = new Vector3D { DirectionX = lcsVector.VecX.X, DirectionY = lcsVector.VecX.Y, DirectionZ = lcsVector.VecX.Z },
                    AxisY = new Vector3D { DirectionX = lcsVector.VecY.X, DirectionY = lcsVector.VecY.Y, DirectionZ = lcsVector.VecY.Z },
                    AxisZ = new Vector3D { DirectionX = lcsVector.VecZ.X, DirectionY = lcsVector.VecZ.Y, DirectionZ = lcsVector.VecZ.Z },
                };
            }

            // Only the begin eccentricities of the first element are copied, unchanged and in the
            // element's own axes; the end eccentricities are not used for these members.
            beamDescriptor.EccentricityX = element.EccentricityBeginX;
            beamDescriptor.EccentricityY = element.EccentricityBeginY;
            beamDescriptor.EccentricityZ = element.EccentricityBeginZ;

            beamDescriptor.RotationX = element.RotationRx;

            Point3D point;
            // Every ConnectedEnd other than eStart, including eMid, takes the end point.
            if (beamDescriptor.ConnectedEnd == BeamEnd.eStart)
            {
                point = startPoint;
            }
            else
            {
                point = endPoint;
            }

            // Offset of the connected end from the main point: an end at (1, 0, 0) with the main
            // point at the origin gives InsertPoint (1, 0, 0).
            var eccentricityVector = point - descriptor.MainConnectionPoint;

            // When the connected end coincides with the main point within IsZero's tolerance,
            // InsertPoint keeps whatever value it already had.
            if (!CI.Extension.IsZero(eccentricityVector.ToMediaVector().Length))
            {
                beamDescriptor.InsertPoint = new Media3D.Point3D(eccentricityVector.ToMediaVector().X,
                eccentricityVector.ToMediaVector().Y,
                eccentricityVector.ToMediaVector().Z);
            }


        }

        /// <summary>
        /// Walks the connection's beam records in order and pairs each with the first design member
        /// of the same Id; records with no matching member are left out of the descriptor. Null
        /// entries in the container are skipped by the null-conditional test. The bearing member is
        /// settled once, after all beams are in.
        /// </summary>
        private static void AddBeams(IContainer<IDesignMember> beams, OpenModel openModel, ConnectionDescriptor descriptor)
        {
            foreach (var beam in openModel.Connections[descriptor.OpenModelIndex].Beams)
            {
                foreach (var designMember in beams)
                {
                    if (designMember?.Id == beam.Id)
                    {
                        AddBeamToDescriptor(descriptor, designMember, beam);
                        break;
                    }
                }
            }
            SetBearingMember(descriptor);
        }

        /// <summary>
        /// This method is for cases, where the new OpenModelLink is trying to import connection with old LoadConnectionData version.
        /// </summary>
        private static void AddBeamsWithoutConnectionData(IEnumerable<IDesignMember> beams, OpenModel openModel, ConnectionDescriptor descriptor)
        {
            // Used when the OpenModel has no per-connection data: each design member becomes a
            // BeamData whose name comes from the OpenModel member of the same Id when one exists,
            // else from the design member, and whose OriginalModelId is the Id as text.
            foreach (IDesignMember beam in beams)
            {
                Member1D member = openModel.Member1D.Find(m => m.Id == beam.Id);
                string name = member != null ? member.Name : beam.Name;
                BeamData beamData = new BeamData { Name = name, OriginalModelId = beam.Id.ToString(), Id = beam.Id };

                AddBeamToDescriptor(descriptor, beam, beamData);
            }

            SetBearingMember(descriptor);
        }

        /// <summary>
        /// Keeps any bearing flag already set. Only when no beam is marked does it mark the first
        /// beam that is not an added member, so at most one flag is set here and none at all if
        /// every beam is added.
        /// </summary>
        private static void SetBearingMember(ConnectionDescriptor descriptor)
        {
            bool noBearing = true;
            foreach (var beam in descriptor.Beams)
            {
                if (beam.BeamOM.IsBearingMember)
                {
                    noBearing = false;
                    break;
                }
            }

            if (noBearing && descriptor.Beams.Count > 0)
            {
                foreach (var beam in descriptor.Beams)
                {
                    if (!beam.BeamOM.IsAdded)
                    {
                        beam.BeamOM.IsBearingMember = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one existing beam to the descriptor. It grows the box around the joint by the
        /// beam's section size, decides which end meets the joint, fills the geometry, and may
        /// append a workplane cut at the connected end. Each member used for the end points has to
        /// be an IMember1D with elements, since the null-conditional results are dereferenced right
        /// after.
        /// </summary>
        private static void AddBeamToDescriptor(ConnectionDescriptor descriptor, IDesignMember beam, BeamData beamOmdata)
        {
            BeamDescriptor beamDescriptor = new BeamDescriptor { Name = beamOmdata.Name, BeamOM = beamOmdata };
            var firstElement = (beam.Members[0] as IMember1D)?.Elements1D[0];
            var lastElement = (beam.Members.Last() as IMember1D)?.Elements1D.Last();
            IPoint3D startPoint = firstElement.Segment.StartPoint;
            IPoint3D endPoint = lastElement.Segment.EndPoint;

            beamDescriptor.Beam = beam as IDesignMember;
            // The as-casts yield null when the segment points are some other IPoint3D
            // implementation, and the later point arithmetic relies on these values.
            beamDescriptor.StartPoint = startPoint as Point3D;
            beamDescriptor.EndPoint = endPoint as Point3D;

            // eStart is picked when the end point lies farther from the joint than the start
            // point, meaning the start is the nearer end.
            double endPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, endPoint);
            double startPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, startPoint);

            // Section size is read only from the begin cross-section of the first element, so a
            // tapered or changing section is measured at its start.
            double beamWidth = firstElement.CrossSectionBegin.Bounds.Width;
            double beamHeight = firstElement.CrossSectionBegin.Bounds.Height;
            double beamMaxSize = Math.Max(beamWidth, beamHeight);
            Media3D.Vector3D beamMaxSizeVector = new Media3D.Vector3D(beamMaxSize, beamMaxSize, beamMaxSize);
            // Growing the box to both corners of a cube centred on the connection point: a 0.2 by
            // 0.3 section gives half-size 0.3, so the box covers at least point ± (0.3, 0.3, 0.3).
            descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() + beamMaxSizeVector);
            descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() - beamMaxSizeVector);

            // When IsPointInside returns -1 for both ends, neither end is near the joint, so the
            // beam passes through it and is handled as continuous.
            if (descriptor.ConnectionBoundingBox.IsPointInside(endPoint) == -1
                && descriptor.ConnectionBoundingBox.IsPointInside(startPoint) == -1)
            {
                beamDescriptor.ConnectedEnd = BeamEnd.eMid;
            }
            else if (CI.Extension.IsGreater(endPointDistance, startPointDistance))
            {
                beamDescriptor.ConnectedEnd = BeamEnd.eStart;
            }
            else
            {
                // Also reached when both distances are equal within IsGreater's tolerance, so a
                // tie resolves to eEnd.
                beamDescriptor.ConnectedEnd = BeamEnd.eEnd;
            }

            // Needs ConnectedEnd already set, because SetBeamGeometry chooses the element from it.
            SetBeamGeometry(beam, ref beamDescriptor, descriptor);

            // A null cut list counts as having no cuts here.
            if (beamDescriptor.BeamOM.Cuts?.Count > 0 || beamDescriptor.BeamOM.AutoAddCutByWorkplane)
                beamDescriptor.EccentricityX = 0;  //nastaveni promenne tak, ze to da model v odsunu, tak, aby to nehazelo error ve vypoctu

            descriptor.Beams.Add(beamDescriptor);

            // The axis direction always runs from start to end, whichever end is connected, and
            // ignores eccentricities.
            Vector3D beamNormalVector = (beamDescriptor.EndPoint - beamDescriptor.StartPoint).Normalize;

            bool isNewCut = true;
            double distance = 0;

            // For eMid the reference point stays at EndPoint with distance 0, so any existing cut
            // that is not parallel to the axis and has an intersection point suppresses the new
            // cut.
            Point3D workPlaneMainDistance = beamDescriptor.EndPoint;
            if (beamDescriptor.ConnectedEnd == BeamEnd.eEnd)
            {
                distance = endPointDistance;
                workPlaneMainDistance = beamDescriptor.EndPoint;
            }
            else if (beamDescriptor.ConnectedEnd == BeamEnd.eStart)
            {
                distance = startPointDistance;
                workPlaneMainDistance = beamDescriptor.StartPoint;
            }

            // Check to which beam end the connection belongs to
            foreach (CutData cuts in beamDescriptor.BeamOM.Cuts.EnsureNotNull())
            {
                Plane3D cutPlane = new Plane3D(new Point3D(cuts.PlanePoint.X, cuts.PlanePoint.Y, cuts.PlanePoint.Z).ToMediaPoint(), new Media3D.Vector3D(cuts.NormalVector.X, cuts.NormalVector.Y, cuts.NormalVector.Z));

                LineSegment3D cutLineSegment = new LineSegment3D(beamDescriptor.StartPoint, beamDescriptor.EndPoint);

                Media3D.Point3D point = cutPlane.GetIntersection(cutLineSegment);
                double cutDistance = double.NaN;
                // A NaN point in every coordinate means the plane and the segment gave no
                // intersection, so the distance falls back to the plane's own point.
                if (double.IsNaN(point.X) && double.IsNaN(point.Y) && double.IsNaN(point.Z))
                {
                    cutDistance = GeomOperation.Distance(workPlaneMainDistance, new Point3D(cuts.PlanePoint.X, cuts.PlanePoint.Y, cuts.PlanePoint.Z));
                }
                else
                {
                    cutDistance = GeomOperation.Distance(workPlaneMainDistance, point.ToIndoPoint3D());
                }

                // Example: a 0.2 by 0.3 section whose connected end is 0.05 from the joint; a cut
                // whose intersection is 0.15 from that end is within min(0.2, 0.3), so no new cut
                // is added.
                if (cutDistance <= distance || cutDistance <= Math.Min(beamWidth, beamHeight) ||
                    GeomOperation.IsParallel(new Media3D.Vector3D(cuts.NormalVector.X, cuts.NormalVector.Y, cuts.NormalVector.Z), beamNormalVector.ToMediaVector()))
                    isNewCut = false;
            }

            // The cut list changes only when AutoAddCutByWorkplane is set and no existing cut
            // blocked it; the new cut plane lies at the connected end with its normal along the
            // beam axis, and the list is created if it was null.
            if (!isNewCut || !beamDescriptor.BeamOM.AutoAddCutByWorkplane)
            {
                return;
            }

            (beamDescriptor.BeamOM.Cuts ?? (beamDescriptor.BeamOM.Cuts = new List<CutData>())).Add(new CutData
            {
                NormalVector = new SyneLin.OpenModel.Geometry3D.Vector3D
                {
                    X = beamNormalVector.DirectionX,
                    Y = beamNormalVector.DirectionY,
                    Z = beamNormalVector.DirectionZ
                },
                PlanePoint = new SyneLin.OpenModel.Geometry3D.Point3D
                {
                    X = workPlaneMainDistance.X,
                    Y = workPlaneMainDistance.Y,
                    Z = workPlaneMainDistance.Z
                }
            });
        }

        /// <summary>
        /// Adds each beam record flagged IsAdded, taking its geometry, cross-section and material
        /// from OpenModel references, and keeps it only when a structural cross-section matches by
        /// name or Id. Every kept beam grows the shared box twice, first around the joint by its
        /// section size and then outward by twice that size on both the maximum and minimum
        /// corners.
        /// </summary>
        private static void AddAddedBeams(OpenModel openModel, ConnectionDescriptor descriptor, IContainer<ICrossSection> crossSections)
        {
            foreach (BeamData beam in openModel.Connections[descriptor.OpenModelIndex].Beams)
            {
                // Null records and records whose IsAdded is false are both skipped.
                if (beam?.IsAdded != true)
                {
                    continue;
                }

                Member1D member = openModel.Member1D.Find(c => c.Id == beam.AddedMember.Id);
                Element1D firstElement = (Element1D)openModel.GetObject(member.Elements1D[0]);
                Element1D lastElement = (Element1D)openModel.GetObject(member.Elements1D.Last());
                SyneLin.OpenModel.Geometry3D.LineSegment3D firstLineSegment = (SyneLin.OpenModel.Geometry3D.LineSegment3D)openModel.GetObject(firstElement.Segment);
                SyneLin.OpenModel.Geometry3D.LineSegment3D lastLineSegment = (SyneLin.OpenModel.Geometry3D.LineSegment3D)openModel.GetObject(lastElement.Segment);
                OpenPoint3D firstPointGeom = (OpenPoint3D)openModel.GetObject(firstLineSegment.StartPoint);
                var lastPointGeom = (OpenPoint3D)openModel.GetObject(lastLineSegment.EndPoint);
                // The begin section of the first element is used when present; otherwise the
                // member's own section.
                ReferenceElement csReference = firstElement.CrossSectionBegin != null ? firstElement.CrossSectionBegin : member.CrossSection;

                OpenElementId cs = openModel.GetObject(csReference);
                ReferenceElement materialReference = null;
                var csName = "";
                // Component sections take the material of their first component; parametric and
                // cold-formed sections carry their own material; for any other section type the
                // name stays empty and the material reference stays null.
                if (cs is CrossSectionComponent)
                {
                    csName = ((CrossSectionComponent)cs).Name;
                    materialReference = ((CrossSectionComponent)cs).Components[0].Material;

                }
                else if (cs is CrossSectionParameter)
                {
                    materialReference = ((CrossSectionParameter)cs).Material;
                    csName = ((CrossSection)cs).Name;
                }
                else if (cs is CrossSectionGeneralColdFormed)
                {
                    materialReference = ((CrossSectionGeneralColdFormed)cs).Material;
                    csName = ((CrossSection)cs).Name;
                }

                var beamMaterial = (Material)openModel.GetObject(materialReference);

                BeamDescriptor beamDescriptor = new BeamDescriptor
                {
                    BeamOM = beam,
                    FirstElement = firstElement,
                    StartPoint = new Point3D(firstPointGeom.X, firstPointGeom.Y, firstPointGeom.Z),
                    EndPoint = new Point3D(lastPointGeom.X, lastPointGeom.Y, lastPointGeom.Z),
                    Material = beamMaterial
                };

                foreach (ICrossSection csItem in crossSections)
                {
                    // The first structural section whose name matches or whose Id equals the
                    // OpenModel section's Id is taken.
                    if (csName == csItem.Name || cs.Id == csItem.Id)
                    {
                        beamDescriptor.CrossSection = csItem;
                        break;
                    }
                }

                // An added beam with no matching structural section is dropped entirely and leaves
                // the box untouched.
                if (beamDescriptor.CrossSection != null)
                {

                    double endPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, beamDescriptor.EndPoint);
                    double startPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, beamDescriptor.StartPoint);

                    double addedBeamWidth = beamDescriptor.CrossSection.Bounds.Width;
                    double addedBeamHeight = beamDescriptor.CrossSection.Bounds.Height;

                    double addedBeamMaxSize = Math.Max(addedBeamWidth, addedBeamHeight);
                    Media3D.Vector3D addedBeamMaxSizeVector =
                        new Media3D.Vector3D(addedBeamMaxSize, addedBeamMaxSize, addedBeamMaxSize);
                    descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() + addedBeamMaxSizeVector);
                    descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() - addedBeamMaxSizeVector);

                    // Runs after StartPoint and EndPoint are set, since SetAddedBeamGeometry reads
                    // them for the length, the local matrix and the insert point.
                    SetAddedBeamGeometry(beam, ref beamDescriptor, descriptor, openModel);
                    descriptor.AddedBeams.Add(beamDescriptor);

                    double max = 0;
                    if (addedBeamWidth > max)
                    {
                        max = addedBeamWidth;
                    }

                    if (addedBeamHeight > max)
                    {
                        max = addedBeamHeight;
                    }

                    // With width 0.2 and height 0.3 this is 0.6, and the box grows by 0.6 past its
                    // current maximum and minimum on every axis, so each added beam widens the box
                    // further.
                    max *= 2;
                    descriptor.ConnectionBoundingBox.Inflate(new Media3D.Point3D(descriptor.ConnectionBoundingBox.MaximumValue.X + max, descriptor.ConnectionBoundingBox.MaximumValue.Y + max, descriptor.ConnectionBoundingBox.MaximumValue.Z + max));
                    descriptor.ConnectionBoundingBox.Inflate(new Media3D.Point3D(descriptor.ConnectionBoundingBox.MinimumValue.X - max, descriptor.ConnectionBoundingBox.MinimumValue.Y - max, descriptor.ConnectionBoundingBox.MinimumValue.Z - max));
                }
            }
        }

        /// <summary>
        /// Negative members are the only negative objects gathered at this step.
        /// </summary>
        private static void AddNegativeObjects(OpenModel openModel, ConnectionDescriptor descriptor, IReadOnlyDictionary<int, ICrossSection> crossSections)
        {
            AddNegativeMember(openModel, descriptor, crossSections);
        }

        /// <summary>
        /// Adds each beam record flagged IsNegativeObject. It mirrors AddAddedBeams, but handles
        /// only component and parametric sections, matches structural sections by name alone, and
        /// keeps the member even without a match, in which case width and height stay 0 and the box
        /// does not grow for it.
        /// </summary>
        private static void AddNegativeMember(OpenModel openModel, ConnectionDescriptor descriptor, IReadOnlyDictionary<int, ICrossSection> crossSections)
        {
            foreach (BeamData beam in openModel.Connections[descriptor.OpenModelIndex].Beams)
            {
                if (beam?.IsNegativeObject != true)
                {
                    continue;
                }

                Member1D member = openModel.Member1D.Find(c => c.Id == beam.AddedMember.Id);
                Element1D firstElement = (Element1D)openModel.GetObject(member.Elements1D[0]);
                Element1D lastElement = (Element1D)openModel.GetObject(member.Elements1D.Last());
                SyneLin.OpenModel.Geometry3D.LineSegment3D firstLineSegment = (SyneLin.OpenModel.Geometry3D.LineSegment3D)openModel.GetObject(firstElement.Segment);
                SyneLin.OpenModel.Geometry3D.LineSegment3D lastLineSegment = (SyneLin.OpenModel.Geometry3D.LineSegment3D)openModel.GetObject(lastElement.Segment);
                OpenPoint3D firstPointGeom = (OpenPoint3D)openModel.GetObject(firstLineSegment.StartPoint);
                var lastPointGeom = (OpenPoint3D)openModel.GetObject(lastLineSegment.EndPoint);
                ReferenceElement csReference = firstElement.CrossSectionBegin != null ? firstElement.CrossSectionBegin : member.CrossSection;

                OpenElementId cs = openModel.GetObject(csReference);

                // The gate tests the connection point against the current box, not this member's
                // own points.
                if (descriptor.ConnectionBoundingBox.IsPointInside(descriptor.GetConnectionPoint()) >= 0)
                {
                    ReferenceElement materialReference = null;
                    var csName = "";
                    if (cs is CrossSectionComponent)
                    {
                        csName = ((CrossSectionComponent)cs).Name;
                        materialReference = ((CrossSectionComponent)cs).Components[0].Material;

                    }
                    else if (cs is CrossSectionParameter)
                    {
                        materialReference = ((CrossSectionParameter)cs).Material;
                        csName = ((CrossSection)cs).Name;
                    }
                    var beamMaterial = (Material)openModel.GetObject(materialReference);

                    BeamDescriptor beamDescriptor = new BeamDescriptor
                    {
                        BeamOM = beam,
                        FirstElement = firstElement,
                        StartPoint = new Point3D(firstPointGeom.X, firstPointGeom.Y, firstPointGeom.Z),
                        EndPoint = new Point3D(lastPointGeom.X, lastPointGeom.Y, lastPointGeom.Z),
                        Material = beamMaterial
                    };

                    // Matching uses the section names in the dictionary values; the dictionary
                    // keys are not consulted.
                    foreach (var item in crossSections)
                    {
                        if (csName == item.Value.Name)
                        {
                            beamDescriptor.CrossSection = item.Value;
                            break;
                        }
                    }

                    double endPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, beamDescriptor.EndPoint);
                    double startPointDistance = GeomOperation.Distance(descriptor.MainConnectionPoint, beamDescriptor.StartPoint);

                    double beamWidth = 0;
                    double beamHeight = 0;
                    if (beamDescriptor.CrossSection != null)
                    {
                        beamWidth = beamDescriptor.CrossSection.Bounds.Width;
                        beamHeight = beamDescriptor.CrossSection.Bounds.Height;
                    }

                    double beamMaxSize = Math.Max(beamWidth, beamHeight);
                    var beamMaxSizeMediaVector =
                        new Media3D.Vector3D(beamMaxSize, beamMaxSize, beamMaxSize);
                    descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() + beamMaxSizeMediaVector);
                    descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() - beamMaxSizeMediaVector);

                    // The negative member is added to NegativeObjects after its geometry is set,
                    // whether or not a cross-section was found.
                    SetAddedBeamGeometry(beam, ref beamDescriptor, descriptor, openModel);

                    descriptor.NegativeObjects.Add(beamDescriptor);

                    double max = 0;
                    if (beamWidth > max)
                    {
                        max = beamWidth;
                    }

                    if (beamHeight > max)
                    {
                        max = beamHeight;
                    }

                    max *= 2;
                    descriptor.ConnectionBoundingBox.Inflate(new Media3D.Point3D(descriptor.ConnectionBoundingBox.MaximumValue.X + max, descriptor.ConnectionBoundingBox.MaximumValue.Y + max, descriptor.ConnectionBoundingBox.MaximumValue.Z + max));
                    descriptor.ConnectionBoundingBox.Inflate(new Media3D.Point3D(descriptor.ConnectionBoundingBox.MinimumValue.X - max, descriptor.ConnectionBoundingBox.MinimumValue.Y - max, descriptor.ConnectionBoundingBox.MinimumValue.Z - max));

                }

            }

        }

        /// <summary>
        /// Creates new instance from openModel.
        /// </summary>
        /// <returns>new instance from openModel.</returns>
        internal ConnectionDescriptor Create(OpenModel openModel, int modelIndex, IServiceInputParam serviceInputParam)
        {
            // This default name is kept when no regular beam contributes a name.
            var connectionName = "connection";

            List<string> connectedMembersNames = new List<string>();

            // A null or empty Connections list sends the import to the simpler path below;
            // otherwise modelIndex has to be a valid index into Connections.
            if ((openModel.Connections?.Count ?? 0) > 0)
            {
                foreach (var cMemberData in openModel.Connections[modelIndex].Beams)
                {
                    // Added and negative members are not part of the name: ["C1", unnamed beam
                    // with OriginalModelId "5"] yields "C1 - 5".
                    if (!cMemberData.IsAdded && !cMemberData.IsNegativeObject)
                    {
                        if (string.IsNullOrWhiteSpace(cMemberData.Name))
                        { 
                            // add beams OriginalModelId to name
                            connectedMembersNames.Add(cMemberData.OriginalModelId);
                        }
                        else
                        {
                            // add beams name to connection name
                            connectedMembersNames.Add(cMemberData.Name);
                        }
                    }
                }
            }

            if (connectedMembersNames.Count > 0)
            {
                connectionName = string.Join(" - ", connectedMembersNames);
            }
            
            // openModel.ConnectionPoint must hold an entry at modelIndex.
            var descriptor = new ConnectionDescriptor
            {
                Name = connectionName,
                OpenModel = openModel,
                ImportRecommendedWelds = openModel?.OriginSettings?.ImportRecommendedWelds ?? false,
                OpenModelIndex = modelIndex,
                ConnectionPoint = openModel.ConnectionPoint[modelIndex]
            };

            if ((openModel.Connections?.Count ?? 0) > 0)
            {
                // Non-negative plate origins seed the box before the main point is known.
                foreach (var plate in openModel.Connections[modelIndex].Plates.EnsureNotNull())
                {
                    if (!plate.IsNegativeObject)
                    {
                        descriptor.ConnectionBoundingBox.Inflate(new Point3D(plate.Origin.X, plate.Origin.Y, plate.Origin.Z));
                    }
                }

                // When the node is missing or is not a point, the descriptor is returned with its
                // name, connection point and plate-based box but with no beams or items.
                var mainNode = openModel.GetObject(openModel.ConnectionPoint[modelIndex]?.Node) as OpenPoint3D;
                if (mainNode != null)
                {
                    descriptor.MainConnectionPoint = new CI.Geometry3D.Point3D(mainNode.X, mainNode.Y, mainNode.Z);

                    // The transaction is ended in the finally block, which also commits, so work
                    // done before an exception is still committed.
                    serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.eCreateDeleteAllowed);

                    try
                    {
                        var stModel = serviceInputParam.StructuralModel;

                        var crossSections = stModel.ContainerStorage.GetContainer<ICrossSection>();

                        IReadOnlyDictionary<int, ICrossSection> crossSectionsById = crossSections.GetElements();

                        IContainer<IDesignMember> beams = stModel.ContainerStorage.GetContainer<IDesignMember>();
                        // The box must be grown before AddBeams, because AddBeamToDescriptor
                        // classifies beam ends by testing them against it; the later steps grow it
                        // further.
                        InflateBoudingBox(openModel, descriptor);
                        AddBeams(beams, openModel, descriptor);
                        AddAddedBeams(openModel, descriptor, crossSections);
                        AddNegativeObjects(openModel, descriptor, crossSectionsById);

                        AddConnectionItems(openModel, descriptor);

                        AddCutBeamByBeam(openModel, descriptor);
                    }
                    finally
                    {
                        serviceInputParam.StructuralModel.Commit();
                        serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
                    }
                }

            }
            else
            {
                // If the openmodel does not have connection data, than it is simpler

                var mainNode = openModel.GetObject(openModel.ConnectionPoint[modelIndex]?.Node) as OpenPoint3D;
                // Same main node check as above; without a node no beams are added.
                if (mainNode != null)
                {
                    descriptor.MainConnectionPoint = new CI.Geometry3D.Point3D(mainNode.X, mainNode.Y, mainNode.Z);

                    serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.eCreateDeleteAllowed);

                    try
                    {
                        // Only design members whose Id appears in the connection point's
                        // ConnectedMembers are passed in.
                        AddBeamsWithoutConnectionData(serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IDesignMember>().Filter(b => openModel.ConnectionPoint[modelIndex].ConnectedMembers.Exists(cm => cm.Id == b.Id)), openModel, descriptor);
                    }
                    finally
                    {
                        serviceInputParam.StructuralModel.Commit();
                        serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
                    }
                }
            }

            // Welds are not added here; AddWeldDescriptors is a separate call.
            return descriptor;
        }


        /// <summary>Inflate connection bounding box to include all plates, bolts and folded plates.</summary>
        private void InflateBoudingBox(OpenModel openModel, ConnectionDescriptor descriptor)
        {
            // Seeds a cube of half-size 0.3 around the connection point, so the box is at least
            // 0.6 wide before any plate or bolt is considered.
            var max = new Media3D.Vector3D(.3, .3, .3);
            descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() + max);
            descriptor.ConnectionBoundingBox.Inflate(descriptor.GetConnectionPoint() - max);

            // Inflate connection bounding box to include all plates
            foreach (var plate in openModel.Connections[descriptor.OpenModelIndex].Plates.EnsureNotNull().Select(p => p.Origin))
            {
                // Each origin is passed to InflateByPoint, which adds only points lying outside
                // the current size around the main point.
                InflateByPoint(plate, descriptor);
            }


            // Inflate connection bounding box to include all bolts
            foreach (var bolt in openModel.Connections[descriptor.OpenModelIndex].BoltGrids.EnsureNotNull().Select(bg => bg.Origin))
            {
                InflateByPoint(bolt, descriptor);
            }

            // Inflate connection bounding box to include all folded plates
            foreach (var foldedPlate in openModel.Connections[descriptor.OpenModelIndex].FoldedPlates.EnsureNotNull())
            {
                foreach (var plate in foldedPlate.Plates.Select(p => p.Origin))
                {
                    InflateByPoint(plate, descriptor);
                }
            }
        }

        /// <summary>
        /// Adds the point to the box only when its distance from the main connection point is at
        /// least the larger of the box's width and height. With a 0.6-wide box, an origin 0.4 away
        /// is skipped and one 0.8 away is added; MainConnectionPoint must already be set.
        /// </summary>
        private static void InflateByPoint(OpenPoint3D origin, ConnectionDescriptor descriptor)
        {
            var skPoint = new Point3D(origin.X, origin.Y, origin.Z);

            var maxDistance = Math.Max(descriptor.ConnectionBoundingBox.Width, descriptor.ConnectionBoundingBox.Height);
            if (GeomOperation.Distance(descriptor.MainConnectionPoint, skPoint) < maxDistance)
            {
                return;
            }

            descriptor.ConnectionBoundingBox.Inflate(skPoint);
        }

        /// <summary>
        /// Adds a plate descriptor with its steel material found by name in MatSteel, the first
        /// match winning; with no match Material stays unset. Non-negative plates are always added.
        /// </summary>
        private static void AddPlate(PlateData plate, OpenModel openModel, ConnectionDescriptor descriptor)
        {
            // A negative plate farther from the main point than the box's larger side is dropped,
            // unless that size does not exceed the plate's thickness; a kept negative plate grows
            // the box to its origin.
            if (plate.IsNegativeObject)
            {
                var origin = new Point3D(plate.Origin.X, plate.Origin.Y, plate.Origin.Z);

                var maxDistance = Math.Max(descriptor.ConnectionBoundingBox.Width, descriptor.ConnectionBoundingBox.Height);
                if (GeomOperation.Distance(descriptor.MainConnectionPoint, origin) > maxDistance && maxDistance > plate.Thickness)
                {
                    return;
                }

                descriptor.ConnectionBoundingBox.Inflate(origin);
                descriptor.ConnectionBoundingBox.Inflate(origin);
            }


            PlateDescriptor plateDescriptor = new PlateDescriptor
            {
                Plate = plate,
            };

            foreach (var mat in openModel.MatSteel)
            {
                if (mat.Name == plate.Material)
                {
                    plateDescriptor.Material = mat;
                    break;
                }
            }

            descriptor.Plates.Add(plateDescriptor);
        }

        /// <summary>
        /// Builds one descriptor per sub-plate, each with its steel material matched by name, and
        /// adds the folded plate as a whole; no negative-object or box handling is done for folded
        /// plates.
        /// </summary>
        private static void AddFoldedPlate(FoldedPlateData foldedPlate, OpenModel openModel, ConnectionDescriptor descriptor)
        {
            FoldedPlateDescriptor foldedPlateDescriptor = new FoldedPlateDescriptor { FoldedPlate = foldedPlate, Plates = new List<PlateDescriptor>() };

            foreach (var plateData in foldedPlate.Plates)
            {
                PlateDescriptor plateDescriptor = new PlateDescriptor
                {
                    Plate = plateData,
                };

                foreach (var mat in openModel.MatSteel)
                {
                    if (mat.Name == plateData.Material)
                    {
                        plateDescriptor.Material = mat;
                        break;
                    }
                }

                foldedPlateDescriptor.Plates.Add(plateDescriptor);
            }

            descriptor.FoldedPlates.Add(foldedPlateDescriptor);
        }

        /// <summary>
        /// Bolt grids are stored as given, with no material lookup.
        /// </summary>
        private static void AddBolt(BoltGrid bolt, ConnectionDescriptor descriptor)
        {
            descriptor.Bolts.Add(bolt);
        }

        /// <summary>
        /// Anchor material is looked up by the concrete block's material name in MatConcrete, so
        /// ConcreteBlock must be set; with no match Material stays unset.
        /// </summary>
        private static void AddAnchor(AnchorGrid anchor, OpenModel openModel, ConnectionDescriptor descriptor)
        {
            AnchorDescriptor anchorDescriptor = new AnchorDescriptor { Anchor = anchor };

            foreach (var mat in openModel.MatConcrete)
            {
                if (mat.Name == anchor.ConcreteBlock.Material)
                {
                    anchorDescriptor.Material = mat;
                    break;
                }
            }

            descriptor.Anchors.Add(anchorDescriptor);
        }

        /// <summary>
        /// Adds plates, folded plates, bolt grids and anchors in that order, reading each list from
        /// the connection at the descriptor's index and treating null lists as empty.
        /// </summary>
        private static void AddConnectionItems(OpenModel openModel, ConnectionDescriptor descriptor)
        {
            foreach (var plate in openModel.Connections[descriptor.OpenModelIndex].Plates.EnsureNotNull())
            {
                AddPlate(plate, openModel, descriptor);
            }

            foreach (FoldedPlateData foldedPlate in openModel.Connections[descriptor.OpenModelIndex].FoldedPlates.EnsureNotNull())
            {
                AddFoldedPlate(foldedPlate, openModel, descriptor);
            }

            foreach (var bolt in openModel.Connections[descriptor.OpenModelIndex].BoltGrids.EnsureNotNull())
            {
                AddBolt(bolt, descriptor);
            }

            if (openModel.Connections[descriptor.OpenModelIndex].AnchorGrids != null)
                foreach (var anchor in openModel.Connections[descriptor.OpenModelIndex].AnchorGrids.EnsureNotNull())
                {
                    AddAnchor(anchor, openModel, descriptor);
                }
        }

        private static void AddCutBeamByBeam(OpenModel openModel, ConnectionDescriptor descriptor)
        {
            // The guard reads the connections through descriptor.OpenModel while the loop reads
            // the openModel argument; Create passes the same object for both.
            if (descriptor.OpenModel.Connections?.ElementAtOrDefault(descriptor.OpenModelIndex) != null)
                foreach (var cutBeamByBeam in openModel.Connections[descriptor.OpenModelIndex].CutBeamByBeams.EnsureNotNull())
                {
                    descriptor.CutBeamByBeam.Add(cutBeamByBeam);
                }
        }

        /// <summary>
        /// Method adding Welds to ConnectionDescriptor received from OpenModel
        /// </summary>
        internal static void AddWeldDescriptors(ConnectionDescriptor descriptor)
        {
            // When Connections is null or has no entry at the index, no weld descriptors are
            // added.
            if (descriptor.OpenModel.Connections?.ElementAtOrDefault(descriptor.OpenModelIndex) != null)
            {
                foreach (var weld in descriptor.OpenModel.Connections[descriptor.OpenModelIndex].Welds.EnsureNotNull())
                {
                    AddWeld(weld, descriptor, descriptor.OpenModel);
                }
            }
        }

        /// <summary>
        /// Expands a weld's part list into pairs: each part i becomes the first object, paired with
        /// every later part j, and each resolved pair is added as its own WeldDescriptor. Parts
        /// [P1, B1, P2] give (P1, B1), (P1, P2) and (B1, P2); the first is stored as (B1, P1) by
        /// AddWeldDescriptor.
        /// </summary>
        internal static void AddWeld(WeldData weld, ConnectionDescriptor conDescriptor, OpenModel openModel)
        {
            int fillet = 0;
            bool changeObj = false;
            bool isVertical = false;
            var verticalPartCounter = 0;

            for (int i = 0; i < weld.ConnectedPartIds.Count; i++)
            {
                // A fresh descriptor is created for every first object, so fields from the
                // previous i never carry over.
                WeldDescriptor optWeldDescriptor = GetWeldDescriptor(conDescriptor, weld);

                var currentObjectId = weld.ConnectedPartIds[i];
                BeamData currentBeam = FindBeamById(openModel, currentObjectId, conDescriptor.OpenModelIndex);
                var currentPlate = FindPlateById(openModel, currentObjectId, conDescriptor.OpenModelIndex);

                // Plates are checked before beams, so an id present in both lists is treated as a
                // plate.
                if (currentPlate != null)
                {
                    // A first part missing from the id map skips all pairs in which it would be
                    // first; it can still appear as the second object of earlier parts.
                    if (!conDescriptor.PltIdMap.TryGetValue(currentPlate.OriginalModelId, out var currentPltId))
                    {
                        continue;
                    }

                    optWeldDescriptor.FirstObjOperationId = currentPltId;
                    optWeldDescriptor.FirstObjType = AsObjectType.Plate;
                    optWeldDescriptor.FirstObjAsId = currentPlate.OriginalModelId;
                }
                else if (currentBeam != null)
                {
                    if (!conDescriptor.BeamIdMap.TryGetValue(currentBeam.OriginalModelId, out var currentBeamId))
                    {
                        continue;
                    }

                    optWeldDescriptor.FirstObjType = AsObjectType.Beam;
                    optWeldDescriptor.FirstObjAsId = currentBeam.OriginalModelId;
                    optWeldDescriptor.FirstObjOperationId = currentBeamId;
                }

                for (int j = i + 1; j < weld.ConnectedPartIds.Count; j++)
                {
                    var otherObjectId = weld.ConnectedPartIds[j];
                    BeamData otherBeam = FindBeamById(openModel, otherObjectId, conDescriptor.OpenModelIndex);
                    var otherPlate = FindPlateById(openModel, otherObjectId, conDescriptor.OpenModelIndex);

                    if (otherPlate != null)
                    {
                        if (conDescriptor.PltIdMap.TryGetValue(otherPlate.OriginalModelId, out var otherPltId))
                        {
                            optWeldDescriptor.SecondObjType = AsObjectType.Plate;
                            optWeldDescriptor.SecondObjAsId = otherPlate.OriginalModelId;
                            optWeldDescriptor.SecondObjOperationId = otherPltId;

                            // The copy of the first object is taken before adding, because
                            // AddWeldDescriptor may swap first and second fields in place; the
                            // next pairing continues from the untouched copy.
                            WeldDescriptor newOptWeldDescriptor = GetAndSetWeldDescriptor(conDescriptor, weld, optWeldDescriptor);
                            AddWeldDescriptor(conDescriptor, optWeldDescriptor);
                            optWeldDescriptor = newOptWeldDescriptor;
                        }
                    }
                    else if (otherBeam != null && conDescriptor.BeamIdMap.TryGetValue(otherBeam.OriginalModelId, out var otherBeamId))
                    {
                        optWeldDescriptor.SecondObjType = AsObjectType.Beam;
                        optWeldDescriptor.SecondObjAsId = otherBeam.OriginalModelId;
                        optWeldDescriptor.SecondObjOperationId = otherBeamId;

                        WeldDescriptor newOptWeldDescriptor = GetAndSetWeldDescriptor(conDescriptor, weld, optWeldDescriptor);
                        AddWeldDescriptor(conDescriptor, optWeldDescriptor);
                        optWeldDescriptor = newOptWeldDescriptor;
                    }
                }

                if (isVertical)
                {
                    if (changeObj) fillet++;
                    changeObj = !changeObj; // Other index

                    if (verticalPartCounter <= fillet)
                    {
                        // Reset the counter
                        fillet = 0;
                        changeObj = false;
                        isVertical = false;
                        verticalPartCounter = 0;
                    }
                    else
                    {
                        // Back to the first weld member
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of the connection's plates for the first one whose OriginalModelId equals
        /// the id; returns null when none does or the list is null.
        /// </summary>
        public static PlateData FindPlateById(OpenModel openModel, string currentObjectId, int openModelIndex = 0)
        {
            foreach (PlateData plateData in openModel.Connections[openModelIndex].Plates.EnsureNotNull())
            {
                if (plateData.OriginalModelId == currentObjectId)
                {
                    return plateData;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as FindPlateById over the connection's beam records.
        /// </summary>
        public static BeamData FindBeamById(OpenModel openModel, string currentObjectId, int openModelIndex = 0)
        {
            foreach (BeamData beamData in openModel.Connections[openModelIndex].Beams.EnsureNotNull())
            {
                if (beamData.OriginalModelId == currentObjectId)
                {
                    return beamData;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a weld descriptor unless both objects are the same part or an identical pair for
        /// the same weld Id is already stored.
        /// </summary>
        private static void AddWeldDescriptor(ConnectionDescriptor conDescriptor, WeldDescriptor weldDescriptor)
        {
            //Remove addition, when First and second obj is the same
            if (weldDescriptor.FirstObjAsId == weldDescriptor.SecondObjAsId &&
                weldDescriptor.FirstObjOperationId == weldDescriptor.SecondObjOperationId &&
                weldDescriptor.FirstObjType == weldDescriptor.SecondObjType)
                return;

            // The duplicate check compares all six object fields plus the weld Id, with first and
            // second in their order at this moment.
            foreach (WeldDescriptor weld in conDescriptor.WeldDescriptors)
            {
                if (weldDescriptor.FirstObjAsId == weld.FirstObjAsId &&
                    weldDescriptor.FirstObjOperationId == weld.FirstObjOperationId &&
                    weldDescriptor.FirstObjType == weld.FirstObjType &&
                    weldDescriptor.SecondObjAsId == weld.SecondObjAsId &&
                    weldDescriptor.SecondObjOperationId == weld.SecondObjOperationId &&
                    weldDescriptor.SecondObjType == weld.SecondObjType &&
                    weldDescriptor.Weld.Id == weld.Weld.Id)
                {
                    return;
                }
            }

            // Plate-to-beam pairs are stored beam first: (Plate P1, Beam B1) is saved as (Beam B1,
            // Plate P1); every other pair keeps its order.
            if (weldDescriptor.FirstObjType == AsObjectType.Plate && weldDescriptor.SecondObjType == AsObjectType.Beam)
            {
                var type = weldDescriptor.FirstObjType;
                var asId = weldDescriptor.FirstObjAsId;
                var operId = weldDescriptor.FirstObjOperationId;

                weldDescriptor.FirstObjType = weldDescriptor.SecondObjType;
                weldDescriptor.FirstObjAsId = weldDescriptor.SecondObjAsId;
                weldDescriptor.FirstObjOperationId = weldDescriptor.SecondObjOperationId;

                weldDescriptor.SecondObjType = type;
                weldDescriptor.SecondObjAsId = asId;
                weldDescriptor.SecondObjOperationId = operId;
            }

            conDescriptor.WeldDescriptors.Add(weldDescriptor);
        }

        /// <summary>
        /// Returns a new descriptor holding only the weld; both object slots start empty.
        /// </summary>
        private static WeldDescriptor GetWeldDescriptor(ConnectionDescriptor conDescriptor, WeldData weld)
        {
            return new WeldDescriptor { Weld = weld };
        }

        /// <summary>
        /// Starts the next pairing from the same first object: only the first-object fields are
        /// copied, so the second object is left for the caller to fill.
        /// </summary>
        private static WeldDescriptor GetAndSetWeldDescriptor(ConnectionDescriptor conDescriptor, WeldData weld,
            WeldDescriptor weldDescriptor)
        {
            WeldDescriptor newOptWeldDescriptor = GetWeldDescriptor(conDescriptor, weld);
            newOptWeldDescriptor.FirstObjAsId = weldDescriptor.FirstObjAsId;
            newOptWeldDescriptor.FirstObjOperationId = weldDescriptor.FirstObjOperationId;
            newOptWeldDescriptor.FirstObjType = weldDescriptor.FirstObjType;

            return newOptWeldDescriptor;
        }
    }
}
