/*
 * Turns Advance Steel plates into plate records. Create looks up a model object by id and, if it
 * is a Plate, fills a new IdeaPlate through TryExtractPlate. WritePlateOutline builds a Plate from
 * a 3D outline and fills a caller's record the same way. TryExtractPlate reads the plate's base
 * polygon and converts it to a 2D region in meters made of line and arc segments. It also moves
 * the origin to the mid plane and passes the region and the coordinate system to SetArea, which
 * applies them only to IdeaPlate or PlateWrapper records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using Point = System.Windows.Point;
using Point3d = Autodesk.AdvanceSteel.Geometry.Point3d;
using PolyLine = Autodesk.AdvanceSteel.Geometry.Polyline3d;
using Vector = System.Windows.Vector;
using Vector3d = Autodesk.AdvanceSteel.Geometry.Vector3d;

namespace Singletons
{
    using Region = SyneLin.OpenModel.Geometry2D.Region2D;
    internal class PlateBimFactory : BimObjectProvider<IIdeaPlate>
    {
        public PlateBimFactory(ModelClient client) : base(client) { }

        public override IIdeaPlate Create(string id)
        {
            var plate = _client.GetObject(id) as Plate;
            if (plate != null)
            {
                IdeaPlate ideaPlate = new IdeaPlate(id);
                // A failed extraction yields null, as does an id whose object is not a Plate.
                if (TryExtractPlate(plate, (IPlateRecord)ideaPlate))
                {
                    return ideaPlate;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a plate from the outline and writes its data into the record
        /// </summary>
        public void WritePlateOutline(Polyline3d outline, IPlateRecord output)
        {
            // The work runs through the client's dispatcher. The document is locked before the
            // transaction starts and is unlocked in finally, even if building the plate throws.
            _client.Dispatcher.Invoke(() =>
            {
                DocumentManager.LockCurrentDocument();
                try
                {
                using (Transaction transaction = TransactionManager.StartTransaction())
                {
                    Plate asPlate = new Plate(outline);
                    TryExtractPlate(asPlate, output);
                    // This replaces any name TryExtractPlate wrote with the plate's Role alone,
                    // and it runs whatever TryExtractPlate returned.
                    output.SetName(asPlate.Role);
                }
                }
                finally
                {
                    DocumentManager.UnlockCurrentDocument();
                }
            });
        }

        public bool TryExtractPlate(Plate plate, IPlateRecord output)
        {
            var plateTransform = plate.GetModelingTransformation();
            PolyLine polyline = plate.GetBasePolygon3d(plateTransform, true, true, BodyContext.eBodyContext.kNormal);
            Point3d[] points = null;
            double parameter = 0;
            // A polyline with hole edges is sampled as a circle. The first vertex gives the center
            // and its bulge the radius, and 32 points are placed 11.25 degrees apart at z = 0. For
            // example, i = 8 gives angle π/2 and the point (cx, cy + r).
            if (polyline.HasHoleEdges())
            {
                VertexInfo vertex = polyline.GetVertices()[0];
                Point3d center = vertex.GetPoint3d();
                double radius = vertex.GetBulge();
                points = new Point3d[32];
                for (int i = 0; i < 32; i++)
                {
                    double angle = i * (2 * Math.PI) / 32; // in radians
                    double dx = radius * Math.Cos(angle);
                    double dy = radius * Math.Sin(angle);
                    Point3d newPoint = new Point3d(dx + center.x, dy + center.y, 0);
                    points[i] = newPoint;
                }
            }
            else
            {
                points = polyline.GetPoints();
            }
            // Fewer than three points cannot enclose a region, so extraction stops before the
            // coordinate system is queried.
            if (points.Length < 3)
            {
                return false;
            }
            (Point3d oriPnt, Vector3d vecX, Vector3d vecY, Vector3d vecZ) = _client.GetPlateCoordSystemDefinition(plate);

            // origin moved to the mid plane of the plate
            double portioning = plate.Portioning;
            // Example: a non-reversed plate with portioning 0 and thickness 10 gives -1 * (0 -
            // 0.5) * 10 = +5 along vecZ. Portioning 0.5 leaves the origin unchanged, and a
            // reversed plate flips the sign.
            Point3d midPlaneOrigin = oriPnt + ((plate.IsReversed() ? 1 : -1) * (portioning - 0.5) * plate.GetThickness()) * vecZ;
            CoordSystemByVector plcs = new CoordSystemByVector()
            {
                VecX = new Vector3D() { X = vecX.x, Y = vecX.y, Z = vecX.z },
                VecY = new Vector3D() { X = vecY.x, Y = vecY.y, Z = vecY.z },
                VecZ = new Vector3D() { X = vecZ.x, Y = vecZ.y, Z = vecZ.z }
            };

            Point3d point = points[0];
            // Only x and y are kept, converted to meters; z is dropped for the 2D region.
            Point previous = new Point(UnitConverter.ToMeters(point.x), UnitConverter.ToMeters(point.y));
            Region region = new Region();
            region.Outline = new PolyLine2D();
            PolyLine2D outline = region.Outline;
            outline.StartPoint = new Point2D() { X = previous.X, Y = previous.Y };
            // The loop runs one step past the last point and uses points[0] there, so the final
            // segment closes the outline.
            for (int i = 1; i <= points.Length; i++)
            {
                if (i == points.Length)
                {
                    point = points[0];
                }
                else
                {
                    point = points[i];
                }
                Point current = new Point(UnitConverter.ToMeters(point.x), UnitConverter.ToMeters(point.y));
                Vector step = previous - current;
                // points closer than 2 mm are merged
                if (!(step.LengthSquared < 4e-06))
                {
                    int vertexIndex = i - 1;
                    // Vertex i - 1 starts the current segment. ElementAtOrDefault returns null
                    // when the index is past the vertex list, which sends that segment to the line
                    // branch. An arc is built only when the vertex type equals the enum's default
                    // value and the polyline has no hole edges, so sampled circles always become
                    // straight lines.
                    if (polyline.GetVertices().ElementAtOrDefault(vertexIndex) != null
                        && polyline.GetVertices()[vertexIndex].GetVertexType() == default(VertexInfo.VertexInfoType)
                        && !polyline.HasHoleEdges())
                    {
                        // the middle point of the arc is the projection of the chord's middle onto the outline
                        Vector chord = current - previous;
                        double halfLength = chord.Length / 2d;
                        chord.Normalize();
                        Point chordMiddle = previous + halfLength * chord;
                        // The chord middle is converted back to millimeters, with the vertex's z,
                        // so it can be compared against the polyline in model units. The parameter
                        // argument is updated by reference on each call.
                        Point3d arcMiddle = polyline.GetClosestPointTo(new Point3d(UnitConverter.ToMillimeters(chordMiddle.X), UnitConverter.ToMillimeters(chordMiddle.Y), polyline.GetVertices()[vertexIndex].GetPoint3d().z), ref parameter);
                        List<Segment2D> arcSegments = region.Outline.Segments;
                        ArcSegment2D arc = new ArcSegment2D();
                        arc.EndPoint = new Point2D() { X = current.X, Y = current.Y };
                        arc.Point = new Point2D() { X = UnitConverter.ToMeters(arcMiddle.x), Y = UnitConverter.ToMeters(arcMiddle.y) };
                        arcSegments.Add(arc);
                    }
                    else
                    {
                        List<Segment2D> lineSegments = region.Outline.Segments;
                        LineSegment2D line = new LineSegment2D();
                        line.EndPoint = new Point2D() { X = current.X, Y = current.Y };
                        lineSegments.Add(line);
                    }
                    // The previous point advances only for kept points, so a run of close points
                    // is measured from the last kept one.
                    previous = current;
                }
            }

            // A null or empty material name falls back to a resource string.
            output.SetMaterialName(string.IsNullOrEmpty(plate.GetMaterial()) ? StringResources.GetString(548) : plate.GetMaterial());
            output.SetThickness(UnitConverter.ToMeters(plate.GetThickness()));
            output.SetOrigin(_client.GetNode(midPlaneOrigin));
            SetArea(output, plcs, region);
            // Extraction fails if, after SetArea, the record has no region or GetNode gave no
            // origin.
            if (output.GetRegion() == null || output.GetOrigin() == null)
            {
                return false;
            }
            // The name joins the role, a resource separator and the single part number. The handle
            // is used instead when the part number equals resource 581.
            output.SetName(string.Concat(plate.Role, StringResources.GetString(527), plate.SinglePartNumber != StringResources.GetString(581) ? plate.SinglePartNumber : plate.Handle));
            return true;
        }

        /// <summary>
        /// The record is checked first as an IdeaPlate and then as a PlateWrapper. Any other record
        /// type receives neither the region nor the transform.
        /// </summary>
        private static void SetArea(IPlateRecord output, CoordSystemByVector coordSystem, Region region)
        {
            IdeaPlate ideaPlate = output as IdeaPlate;
            if (ideaPlate != null)
            {
                ideaPlate.SetRegionInPlane(region);
                ideaPlate.SetTransform(coordSystem);
                return;
            }
            PlateWrapper plateWrapper = output as PlateWrapper;
            if (plateWrapper != null)
            {
                plateWrapper.SetRegionInPlane(region);
                plateWrapper.SetTransform(coordSystem);
            }
        }
    }
}
