/*
 * Builds stiffener plates for a connection and finds a plane for them to lie in.
 * ComputeStiffenerPlane fits a plane through edge points of the main beam's plates and falls back
 * to the beam's own plane when no such plane can be fitted. CreateStiffenerPlate checks a
 * rectangular or circular stiffener against the beam's bounds width, draws its outline in the
 * given LCS, adds the plate to the model and then replaces that outline. The owner shape goes to
 * CreateOwnerShapePlate instead, which builds the outline from the beam and welds the new plate to
 * each plate the outline meets.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Returns a plane through three non-collinear points taken from the beam's plates, or the
        /// beam's default plane when fewer than two plates qualify or the points give no plane.
        /// </summary>
        private static Plane3D ComputeStiffenerPlane(IConnectedBeam mainBeam)
        {
            // The fallback is the first plane of the pair that GetWhPlane returns at the beam's
            // location.
            Func<Plane3D> CreateDefaultPlane = () =>
            {
                return mainBeam.GetWhPlane(mainBeam.GetLocation()).Item1;
            };
            ICollection<IPlate> plates = mainBeam.GetPlates().ToList();
            // A null edge collection counts the same as an empty one, so no filtering is done.
            bool mainBeamHasLines = mainBeam.GetSupportedEdges() != null ? mainBeam.GetSupportedEdges().Count() > 0 : false;
            if (mainBeamHasLines)
            {
                var supportedSegments = mainBeam.GetSupportedEdges().Select(x => x.Segment);
                // When the beam has supported edges, only plates with at least one supported edge
                // on one of those segments take part.
                plates = plates.Where(x => x.GetSupportedEdges().Any(y => supportedSegments.Contains(y.Segment))).ToList();
            }
            // One plate or none cannot give three points off one line.
            if (plates.Count() <= 1)
            {
                return CreateDefaultPlane();
            }

            var symmetryCentralLine = mainBeam.GetCentralLine();
            // The normal runs along the central line, so the signed distance below measures how
            // far a point lies along the beam.
            Plane3D planeSymmetry = new Plane3D(symmetryCentralLine.Point, symmetryCentralLine.Direction);

            //get symetry line by detecting all edges of stiffener
            List<IPoint3D> intersectionPointsOfAllPlates = new List<IPoint3D>();
            foreach (var locp in plates)
            {
                // From each plate, the two outline start points lying farthest in the positive
                // normal direction are kept.
                var symmetryPlatePoints = locp.Region.Outline.Segments.Select(x => x.StartPoint).OrderByDescending(x => planeSymmetry.GetSignedDistance(x)).ToArray();
                intersectionPointsOfAllPlates.Add(symmetryPlatePoints[0]);
                intersectionPointsOfAllPlates.Add(symmetryPlatePoints[1]);

            }

            // Points are sorted by how far their projection onto the plane lies from the plane's
            // own point, farthest first. The two farthest then fix the line that is fitted below.
            var orderedIntersectionPointsOfAllPlates = intersectionPointsOfAllPlates.OrderByDescending(x => planeSymmetry.PointOnPlane.DistanceTo(planeSymmetry.ProjectPoint(x))).ToArray();
            if (orderedIntersectionPointsOfAllPlates.Count() < 3)
            {
                return CreateDefaultPlane();
            }

            // fit symmetry line <- in some cases this might not be the best identition, because sometimes there are stiffeners only on one side of the beam
            var symmetryLine = new LineSegment3D(orderedIntersectionPointsOfAllPlates.ElementAt(0), orderedIntersectionPointsOfAllPlates.ElementAt(1));
            double distance = 0;
            // The first point that is more than the 0.0001 tolerance off the line gives the plane
            // together with the two farthest points.
            for (int i = 2; i < orderedIntersectionPointsOfAllPlates.Count(); i++)
            {
                if (!GeomOperation.IsCollinear(symmetryLine, orderedIntersectionPointsOfAllPlates.ElementAt(i), ref distance, 0.0001, 0.0001, false))
                {
                    return new Plane3D(orderedIntersectionPointsOfAllPlates.ElementAt(0), orderedIntersectionPointsOfAllPlates.ElementAt(1), orderedIntersectionPointsOfAllPlates.ElementAt(i));
                }
            }
            // Every point lay on the fitted line, so no plane is defined by them.
            return CreateDefaultPlane();
        }

        private static IPlate CreateOwnerShapePlate(Matrix44 lcs, OwnerStiffener stiffener)
        {
            IList<(IPlate, int)> connectedPlates;
            // The outline is built in local coordinates from the beam and the offset and then
            // moved to global coordinates. The plates it touches come back with the index of the
            // touching edge.
            IPolyLine3D outline = GeomOperation.TransformToGCS(BuildStiffenerPolyLine(stiffener.Beam, stiffener.Parameters.Offset, lcs, out connectedPlates), lcs);

            IPlate plate = new Plate();
            plate.Parameters = stiffener.Parameters;
            plate.PartType = ConnectionPartType.Stiffener;
            plate.LCS = lcs;
            plate.Material = stiffener.Material;
            plate.Name = stiffener.Name;
            plate.Region.Outline = outline;
            plate.UpdateGeometry();
            // The instance returned by the model replaces the local one, so the welds are made on
            // the stored plate.
            plate = stiffener.Model.Plates.Add(stiffener.Context, plate);

            foreach ((IPlate connectedPlate, int edgeIndex) in connectedPlates)
            {
                // One weld per touching plate, placed only on the edge index reported for it.
                WeldTools.CreatePlateWelds(stiffener.Context, stiffener.Model, plate, connectedPlate, stiffener.Parameters.Welds, new int[] { edgeIndex }, false);
            }

            return plate;
        }

        /// <summary>
        /// Owner shapes are built by CreateOwnerShapePlate. Rectangles and circles are first
        /// checked against the beam's bounds width and then drawn centred on the LCS origin.
        /// </summary>
        internal static IPlate CreateStiffenerPlate(Matrix44 lcs, OwnerStiffener stiffener)
        {
            double size = 0;
            if (stiffener.Parameters.ShapeCode == PlateShapeCode.Rectangular)
            {
                // A rectangle is measured by its smaller side, for example 200 by 100 gives 100.
                size = Math.Min(stiffener.Parameters.Height, stiffener.Parameters.Width);
            }
            else if (stiffener.Parameters.ShapeCode == PlateShapeCode.Circle)
            {
                size = stiffener.Parameters.Diameter;
            }
            else if (stiffener.Parameters.ShapeCode == PlateShapeCode.OwnerShape)
            {
                return CreateOwnerShapePlate(lcs, stiffener);
            }

            IConnectedBeam beam = stiffener.Beam;
            // The stiffener must be strictly larger than the beam's bounds width. An equal size
            // already throws.
            if (GetBoundsWidth(beam) >= size)
            {
                throw new ArgumentException(Properties.Resources.StiffenerIsTooSmall);
            }

            IPlate plate = new Plate();
            plate.Parameters = stiffener.Parameters;
            plate.PartType = ConnectionPartType.Stiffener;
            plate.LCS = lcs;
            plate.Material = stiffener.Material;
            plate.Name = stiffener.Name;

            IPolyLine3D outline = plate.Region.Outline;
            if (stiffener.Parameters.ShapeCode == PlateShapeCode.Rectangular)
            {
                double width = stiffener.Parameters.Width;
                double height = stiffener.Parameters.Height;
                // Corners lie in the local XY plane at z = 0 and run counter-clockwise. A width of
                // 200 and a height of 100 give (-100,-50), (100,-50), (100,50) and (-100,50).
                IPoint3D corner1 = lcs.TransformToGCS(new Point3D(-0.5 * width, -0.5 * height, 0));
                IPoint3D corner2 = lcs.TransformToGCS(new Point3D(0.5 * width, -0.5 * height, 0));
                IPoint3D corner3 = lcs.TransformToGCS(new Point3D(0.5 * width, 0.5 * height, 0));
                IPoint3D corner4 = lcs.TransformToGCS(new Point3D(-0.5 * width, 0.5 * height, 0));
                outline.Add(new LineSegment3D(corner1, corner2));
                outline.Add(new LineSegment3D(corner2, corner3));
                outline.Add(new LineSegment3D(corner3, corner4));
                outline.Add(new LineSegment3D(corner4, corner1));
            }
            else if (stiffener.Parameters.ShapeCode == PlateShapeCode.Circle)
            {
                double diameter = stiffener.Parameters.Diameter;
                IPoint3D right = lcs.TransformToGCS(new Point3D(0.5 * diameter, 0, 0));
                IPoint3D top = lcs.TransformToGCS(new Point3D(0, 0.5 * diameter, 0));
                IPoint3D left = lcs.TransformToGCS(new Point3D(-0.5 * diameter, 0, 0));
                IPoint3D bottom = lcs.TransformToGCS(new Point3D(0, -0.5 * diameter, 0));
                // The circle is made of two half arcs, each through three points on the diameter's
                // ends and a quarter point.
                ArcSegment3D upperArc = new ArcSegment3D(right, top, left);
                ArcSegment3D lowerArc = new ArcSegment3D(left, bottom, right);
                outline.Add(upperArc);
                outline.Add(lowerArc);
            }
            else
            {
                throw new NotSupportedException();
            }

            plate.UpdateGeometry();
            plate = stiffener.Model.Plates.Add(stiffener.Context, plate);
            // The outline is rebuilt only after the plate has been added to the model, because the
            // new polyline is made from the stored plate.
            PolyLine3D stiffenerPolyLine = CreateStiffenerPolyLine(beam, stiffener, plate);
            plate.Region.SetOutline(stiffenerPolyLine);
            return plate;
        }
    }
}
