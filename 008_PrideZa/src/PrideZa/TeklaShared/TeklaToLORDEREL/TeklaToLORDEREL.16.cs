/*
 * Converts connection parts from the Tekla model into plate records of the open model. AddPlates
 * walks every child of a connection descriptor and sends beams, poly beams and contour plates to
 * their converters, which share one running id counter; an exception on one part is swallowed so
 * the loop continues. AddBeamCuts turns a beam whose profile the catalog does not recognise into
 * plate data and, when it matches a named member in the model's last connection, records that
 * plate as cut by that member. CreatePlateFromBentPlate builds a local frame from a bent plate
 * contour and projects the contour into it as a closed 2D outline.
 */
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.TeklaShared.Tools.Extensions;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.BimImporter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using TeklaPoint = Tekla.Structures.Geometry3d.Point;
using TeklaVector = Tekla.Structures.Geometry3d.Vector;
using IdeaPoint3D = SyneLin.OpenModel.Geometry3D.Point3D;
using IdeaVector3D = SyneLin.OpenModel.Geometry3D.Vector3D;
using WinPoint = System.Windows.Point;
using IdeaLineSegment2D = SyneLin.OpenModel.Geometry2D.LineSegment2D;
using IdeaPoint2D = SyneLin.OpenModel.Geometry2D.Point2D;
using CIVector3D = CI.Geometry3D.Vector3D;
using IdeaMatrix4x4 = CI.Geometry3D.Matrix44;
using SyneLin.OpenModel;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// Builds one PlateData from a single polygon of a bent plate, using counter as both its Id
        /// and its Name. The contour needs at least three points, because the second edge is read
        /// from cPoints[2]. Coordinates and thickness are scaled by 0.001, which turns Tekla
        /// millimetres into metres.
        /// </summary>
        private SyneLin.OpenModel.Connection.PlateData CreatePlateFromBentPlate(PolygonNode cErroneousNodeObject, BentPlate cBentPlate, OpenModel openModel, int counter)
        {
            var material = ConversionMethod(openModel, cBentPlate.Material);
            Hashtable partReport = new Hashtable();
            // Thickness is read from the part's report properties rather than from the profile,
            // and the cast at the next line assumes the GradeAttributeName entry was filled as a
            // double.
            cBentPlate.GetDoubleReportProperties(GradeKeys, ref partReport);
            var output = new SyneLin.OpenModel.Connection.PlateData();
            output.Thickness = (double)partReport[GradeAttributeName] * 0.001;
            output.Id = counter;
            output.Material = material.Name;
            output.Name = counter.ToString();

            var cPoints = new List<Point3D>();
            foreach (ContourPoint cPoint in cErroneousNodeObject.Contour.ContourPoints)
            {
                cPoints.Add(cPoint.ToTestaPoint3D());
            }

            // The plate origin is the first contour point.
            Vector3D startPoint = new Vector3D(cPoints[0].X, cPoints[0].Y, cPoints[0].Z) * 0.001;
            Vector3D p12 = (cPoints[1] - cPoints[0]) * 0.001;
            // The first edge direction becomes the in-plane axis; scaling before normalising does
            // not change the direction.
            p12.Normalize();
            var xAxis = p12.ToIdea3DVector3D();
            // The unscaled edges are used for the cross product, so the collinearity test below
            // compares the exact product of the raw coordinates with zero.
            p12 = cPoints[1] - cPoints[0];
            Vector3D p23 = cPoints[2] - cPoints[1];
            // For points (0,0,0), (1000,0,0) and (1000,500,0), p12 is (1000,0,0), p23 is (0,500,0)
            // and the cross product is (0,0,500000), which normalises to a normal of (0,0,1).
            Vector3D p23n = Vector3D.CrossProduct(p12, p23);
            // If the first three points are collinear, the cross product is zero and cannot be
            // normalized, so a direction perpendicular to the first edge is used instead.
            if (p23n.LengthSquared == 0)
            {
                // An edge along X, such as (a,0,0), gives (0,-a,0) here; only an edge parallel to
                // Z still yields zero and falls through to the Y axis, giving (-a,0,0) for
                // (0,0,a).
                p23n = Vector3D.CrossProduct(p12, new Vector3D(0, 0, 1));
                if (p23n.LengthSquared == 0)
                {
                    p23n = Vector3D.CrossProduct(p12, new Vector3D(0, 1, 0));
                }
            }
            Vector3D normal = p23n * 0.001;
            normal.Normalize();
            var yAxis = normal.ToIdea3DVector3D();
            // The third axis is the product of the normal and the edge direction. In the output
            // frame it becomes AxisX, the edge becomes AxisY and the normal becomes AxisZ,
            // matching the argument order of the matrix.
            var crossAxis = yAxis * xAxis;
            // This matrix maps scaled Tekla coordinates into the plate frame. Each contour point
            // below is transformed by it, and its Z is dropped to get a 2D point in the plate
            // plane.
            IdeaMatrix4x4 mTeklaToNewLocalMatrix = new IdeaMatrix4x4(startPoint.ToIdeaPoint3D(), crossAxis, xAxis, yAxis);

            IdeaPoint3D plateOrigin = new IdeaPoint3D();
            plateOrigin.X = startPoint.X;
            plateOrigin.Y = startPoint.Y;
            plateOrigin.Z = startPoint.Z;
            output.Origin = plateOrigin;
            output.AxisX = new IdeaVector3D();
            output.AxisX.X = crossAxis.DirectionX;
            output.AxisX.Y = crossAxis.DirectionY;
            output.AxisX.Z = crossAxis.DirectionZ;
            output.AxisY = new IdeaVector3D();
            output.AxisY.X = xAxis.DirectionX;
            output.AxisY.Y = xAxis.DirectionY;
            output.AxisY.Z = xAxis.DirectionZ;
            output.AxisZ = new IdeaVector3D();
            output.AxisZ.X = yAxis.DirectionX;
            output.AxisZ.Y = yAxis.DirectionY;
            output.AxisZ.Z = yAxis.DirectionZ;

            Point3D lPoint0 = new Point3D();
            lPoint0.X = cPoints[0].X * 0.001;
            lPoint0.Y = cPoints[0].Y * 0.001;
            lPoint0.Z = cPoints[0].Z * 0.001;
            var originPoint = lPoint0;
            // The transformed first point is the outline's start point, and the closing segment
            // returns to it.
            originPoint = mTeklaToNewLocalMatrix.Transform(originPoint);
            WinPoint var2d = new WinPoint(originPoint.X, originPoint.Y);
            Region2D innerRegion = new Region2D();
            innerRegion.Outline = new PolyLine2D();
            innerRegion.Outline.StartPoint = new Point2D();
            innerRegion.Outline.StartPoint.X = var2d.X;
            innerRegion.Outline.StartPoint.Y = var2d.Y;
            output.Geometry = innerRegion;

            // Each remaining contour point adds one line segment ending at that point, in contour
            // order, so the outline follows the polygon's winding.
            foreach (var cPoint in cPoints.GetRange(1, cPoints.Count - 1))
            {
                Point3D lPoint = new Point3D();
                lPoint.X = cPoint.X * 0.001;
                lPoint.Y = cPoint.Y * 0.001;
                lPoint.Z = cPoint.Z * 0.001;
                var transformedPoint = mTeklaToNewLocalMatrix.Transform(lPoint);
                WinPoint resultPoint = new WinPoint(transformedPoint.X, transformedPoint.Y);


                var segments = innerRegion.Outline.Segments;
                LineSegment2D lSegment = new LineSegment2D();
                Point2D sPoint = new Point2D();
                sPoint.X = resultPoint.X;
                sPoint.Y = resultPoint.Y;
                lSegment.EndPoint = sPoint;
                segments.Add(lSegment);
            }

            // An explicit segment back to the start closes the outline, so a contour of n points
            // gives n segments.
            LineSegment2D closingSegment = new LineSegment2D();
            Point2D closingPoint = new Point2D();
            closingPoint.X = var2d.X;
            closingPoint.Y = var2d.Y;
            closingSegment.EndPoint = closingPoint;
            innerRegion.Outline.Segments.Add(closingSegment);

            return output;
        }
        public void AddPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // The counter starts at 1 and is passed by reference, so any increment made by a
            // converter carries over to the next part.
            int counter = 1;
            
            foreach(var part in conDescriptor.GetAllChildren())
            {
                switch (part)
                {
                    case Beam beam:
                        // An exception here is ignored, so a part that cannot be converted is
                        // skipped without stopping the loop.
                        try
                        {
                            AddBeamCuts(openModel, beam, conDescriptor, ref counter);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case PolyBeam beam:
                        try
                        {
                            AddBeamCuts(openModel,beam, conDescriptor, ref counter);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case ContourPlate plate:
                        try
                        {
                            var convertedData = ToPlateData(openModel,
                                                            plate,
                                          conDescriptor,
                                          ref counter);
                        }
                        catch (Exception)
                        {

                        }
                        break;
                    default:
                        break;                                        
                }
            }
        }


        
        /// <summary>
        /// Only beams whose profile string is not found in the profile catalog are converted;
        /// matched ones are turned into a negative plate cut by the named member of the model's
        /// last connection. The model must already hold at least one connection, or indexing at
        /// Count - 1 throws, and AddPlates swallows that exception.
        /// </summary>
        private void AddBeamCuts(OpenModel openModel,Beam beam, ConnectionDescriptor conDescriptor,ref int counter)
        {
            var beamMatcher = new BeamMatcher();
            beamMatcher.beam = beam;
            var conProfile = new LibraryProfileItem();
            conProfile.Select(beamMatcher.beam.Profile.ProfileString);

            // A profile the catalog recognises makes the method return before anything is
            // converted or the counter is used.
            if (conProfile.ProfileItemType != LibraryProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
            {
                return;
            }

            var nameMatcher = new BeamDataNameMatcher();
            // The plate data is created before the member lookup, so the counter is used even when
            // the method returns early below.
            var plateData = ToPlateData(openModel, beamMatcher.beam, conDescriptor, ref counter);
            nameMatcher.member = conDescriptor.Beams.Find(beamMatcher.MatchesBeam);

            if (nameMatcher.member == null)
            {
                return;
            }

            // The member is found again by name among the beams of the most recent connection,
            // which is the one this cut is attached to.
            var cutPlate = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(nameMatcher.MatchesBeamName);

            if (cutPlate == null)
            {
                return;
            }

            // The negative flag is set only after both lookups succeed.
            plateData.IsNegativeObject = true;
            var cuts = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
            if (cuts == null)
            {
                // The cut list is created when it is null, and the same list is also kept in cuts
                // so the add below goes into the connection.
                openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = cuts = new List<SyneLin.OpenModel.Connection.CutBeamByBeamData>();
            }

            // The converted plate is the modified object and the named beam is the cutting object,
            // cut by its surface with a parallel orientation on the closer plane and without a
            // weld.
            var cuttingPlateData = new SyneLin.OpenModel.Connection.CutBeamByBeamData();
            cuttingPlateData.ModifiedObject = new ReferenceElement(plateData);
            cuttingPlateData.CuttingObject = new ReferenceElement(cutPlate);
            cuttingPlateData.IsWeld = false;
            cuttingPlateData.CutMethod = SyneLin.OpenModel.Connection.CutMethod.Surface;
            cuttingPlateData.Orientation = SyneLin.OpenModel.Connection.CutOrientation.Parallel;
            cuttingPlateData.PlaneOnCuttingObject = SyneLin.OpenModel.Connection.DistanceComparison.Closer;
            cuts.Add(cuttingPlateData);
        }
    }
}
