/*
 * Converts one Tekla part into a plate of an open model connection. It takes the material and
 * thickness from the part, picks a face of the part's solid that is parallel to the part's XY
 * plane, and maps that face's vertices into the plate's own 2D coordinates. All lengths are
 * converted from millimetres to metres with a factor of 0.001. The plate is appended to the last
 * connection of the model, and the current part index is recorded in the connection descriptor.
 * The index is then advanced through the ref parameter, so successive calls produce consecutive
 * plate ids.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using OpenModelGeometry3D = SyneLin.OpenModel.Geometry3D;
using Material = SyneLin.OpenModel.Material.Material;
using TeklaStructuresModel = Tekla.Structures.Model;
using TeklaStructuresSolid = Tekla.Structures.Solid;
using Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        #region Private Methods
        /// <summary>
        /// The incoming partIndex becomes the plate's Id and the descriptor value, and it is
        /// incremented before returning.
        /// </summary>
        private PlateData CreatePlateData(OpenModel openModel, TeklaStructuresModel.Part part, ConnectionDescriptor connectionDescriptor, ref int partIndex)
        {
            Material material = OpenModelBuilderBase.AddMaterialOpenModelContainer(this, openModel, part.Material);
            Hashtable properties = new Hashtable();
            bool propertyExists = part.GetDoubleReportProperties(AttributeNames, ref properties);

            // Thickness comes from the report property stored under ParameterKeyC, which is in
            // millimetres; for example, 12 becomes 0.012.
            PlateData plate = new PlateData();
            // in mm
            plate.Thickness = ((double)properties[ParameterKeyC]) * 0.001;
            plate.Id = partIndex;
            plate.Material = material.Name;
            plate.OriginalModelId = part.Identifier.ID.ToString();

            // Find the face parallel to the plate plane
            TeklaStructuresModel.Solid partSolid = part.GetSolid(TeklaStructuresModel.Solid.SolidCreationTypeEnum.FITTED);
            global::Tekla.Structures.Geometry3d.CoordinateSystem csys = part.GetCoordinateSystem();
            // The cross product of the part's X and Y axes gives the plate normal, which is later
            // used as the plate's AxisZ and as the reference for choosing the face.
            Vector3D partPlane = Vector.Cross(csys.AxisX, csys.AxisY).ToVector3D();
            partPlane.Normalize();

            TeklaStructuresSolid.Face bestFace = null;
            TeklaStructuresSolid.FaceEnumerator faces = partSolid.GetFaceEnumerator();
            while (faces.MoveNext())
            {
                Vector3D facePlane = faces.Current.Normal.ToVector3D();
                facePlane.Normalize();
                // The first face whose normal is parallel to the plate normal within Tolerance is
                // chosen, and the search stops there.
                if (facePlane.IsParallel(partPlane, Tolerance))
                {
                    bestFace = faces.Current;
                    break;
                }
            }
            if (bestFace == null)
            {
                bestFace = faces.Current;
            }
            // Create contour
            TeklaStructuresSolid.LoopEnumerator solidCountours = bestFace.GetLoopEnumerator();
            // Only the first loop of the chosen face is read, and any further loops are ignored; a
            // face without loops cannot yield a contour.
            if (!solidCountours.MoveNext())
            {
                //this should not never happened
                throw new Exception(Resources.Resources.ExcPlateNotContour);
            }


            TeklaStructuresSolid.VertexEnumerator vertecies = solidCountours.Current.GetVertexEnumerator();
            List<Point3D> tabPoints = new List<Point3D>();
            while (vertecies.MoveNext())
            {
                tabPoints.Add(vertecies.Current.ToPoint3D());
            }

            global::Tekla.Structures.Geometry3d.Point origin = csys.Origin;
            // For a beam part, the origin is moved to the midpoint of its centre line. For
            // example, a start at (0,0,0) and an end at (1000,0,0) give (500,0,0), which becomes
            // (0.5,0,0) in metres.
            TeklaStructuresModel.Beam beam = part as TeklaStructuresModel.Beam;
            if (beam != null)
            {
                ArrayList refLines = beam.GetCenterLine(false);
                global::Tekla.Structures.Geometry3d.Point startPoint = (refLines[0] as global::Tekla.Structures.Geometry3d.Point);
                global::Tekla.Structures.Geometry3d.Point endPoint = (refLines[refLines.Count - 1] as global::Tekla.Structures.Geometry3d.Point);
                origin = new global::Tekla.Structures.Geometry3d.Point((startPoint.X + endPoint.X) / 2.0, (startPoint.Y + endPoint.Y) / 2.0, (startPoint.Z + endPoint.Z) / 2.0);
            }


            Vector3D planeX = csys.AxisX.ToVector3D();
            planeX.Normalize();
            Vector3D planeY = csys.AxisY.ToVector3D();
            planeY.Normalize();

            plate.Origin = new OpenModelGeometry3D.Point3D()
            {
                X = origin.X * 0.001,
                Y = origin.Y * 0.001,
                Z = origin.Z * 0.001
            };

            plate.AxisX = new OpenModelGeometry3D.Vector3D()
            {
                X = planeX.X,
                Y = planeX.Y,
                Z = planeX.Z
            };
            plate.AxisY = new OpenModelGeometry3D.Vector3D()
            {
                X = planeY.X,
                Y = planeY.Y,
                Z = planeY.Z
            };

            plate.AxisZ = new OpenModelGeometry3D.Vector3D()
            {
                X = partPlane.X,
                Y = partPlane.Y,
                Z = partPlane.Z
            };

            // The matrix uses the normalized X and Y axes and the plate normal as its local axes.
            // TransformToLCS then expresses global points in plate coordinates, and the local Z
            // value is discarded when the 2D points are built.
            CI.Geometry3D.Matrix44 plateM = new CI.Geometry3D.Matrix44(
                new CI.Geometry3D.Vector3D(planeX.X, planeX.Y, planeX.Z),
                new CI.Geometry3D.Vector3D(planeY.X, planeY.Y, planeY.Z),
                new CI.Geometry3D.Vector3D(partPlane.X, partPlane.Y, partPlane.Z));

            Point3D sp = origin.ToPoint3D();
            Point3D sp3d = new Point3D()
            {
                X = sp.X * 0.001,
                Y = sp.Y * 0.001,
                Z = sp.Z * 0.001
            };

            // The origin is given in metres to match the vertices, which are scaled before they
            // are transformed.
            plateM.SetOrigin(sp3d);

            // The first vertex becomes the polyline start point, and every later vertex becomes
            // the end point of a line segment from the previous one.
            Point3D fp3d = new Point3D()
            {
                X = tabPoints[0].X * 0.001,
                Y = tabPoints[0].Y * 0.001,
                Z = tabPoints[0].Z * 0.001
            };
            fp3d = plateM.TransformToLCS(fp3d);

            Point2D firstPoint = new Point2D()
            {
                X = fp3d.X,
                Y = fp3d.Y
            };

            Region2D region = new Region2D();
            region.ExternalContour = new PolyLine2D();
            region.ExternalContour.StartPoint = firstPoint;
            // The loop starts at index 1 because the vertex at index 0 was already used as the
            // start point.
            for (int i = 1; i < tabPoints.Count; i++)
            {
                Point3D p3d = new Point3D()
                {
                    X = tabPoints[i].X * 0.001,
                    Y = tabPoints[i].Y * 0.001,
                    Z = tabPoints[i].Z * 0.001
                };
                p3d = plateM.TransformToLCS(p3d);
                Point2D p2d = new Point2D()
                {
                    X = p3d.X,
                    Y = p3d.Y
                };

                region.ExternalContour.Segments.Add(new LineSegment2D() { EndPoint = p2d });
            }


            //lines close
            Point3D cp = tabPoints[0];
            // A final segment returns to the first vertex to close the outline. For example, four
            // vertices give a start point, three segments in the loop and this closing segment,
            // for four segments in all.
            Point3D cp3d = new Point3D()
            {
                X = cp.X * 0.001,
                Y = cp.Y * 0.001,
                Z = cp.Z * 0.001
            };
            cp3d = plateM.TransformToLCS(cp3d);
            Point2D m = new Point2D()
            {
                X = cp3d.X,
                Y = cp3d.Y
            };

            region.ExternalContour.Segments.Add(new LineSegment2D() { EndPoint = m });


            plate.Geometry = region;

            // Plates are always attached to the last connection, and one is created if the model
            // has no connections yet.
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());
            List<PlateData> plates = openModel.Connections[openModel.Connections.Count - 1].Plates;
            // A connection's Plates list can be null, so it is created and assigned back before
            // the plate is added.
            if (plates == null)
            {
                plates = new List<PlateData>();
                openModel.Connections[openModel.Connections.Count - 1].Plates = plates;
            }
            plates.Add(plate);
            // The part identifier is mapped to the index that the plate received as its Id.
            connectionDescriptor.Plates.Add(part.Identifier, partIndex);
            partIndex++;
            return plate;
        }
        #endregion
    }
}
