/*
 * Converts Tekla connection parts into Open Model plate data. BuildBentPlateData takes one contour
 * of a bent plate and derives a local frame from its first vertices. It writes that frame and the
 * contour, flattened to 2D and scaled by 0.001, into a PlateData whose GUID and OriginalModelId
 * come from the caller's index. AddPlates walks the connection's main model parts and sends beams,
 * poly beams and contour plates to separate builders, passing one shared plate id counter through
 * them by reference.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Descriptors.GeneralInfo;
using PrideZa.TeklaShared.Tools;
using PrideZa.TeklaShared.Tools.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

using CoordinateSystem = Tekla.Structures.Geometry3d.CoordinateSystem;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Convertor of Tekla model to Open Model
    /// </summary>
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// The index i becomes both the numeric GUID and the string OriginalModelId, so callers
        /// need a distinct index per plate to tell the results apart. startPoint.Contour must hold
        /// at least three points, because indices 0, 1 and 2 are read without a check.
        /// </summary>
        private SyneLin.OpenModel.Connection.PlateData BuildBentPlateData(PolygonNode startPoint, BentPlate plate, OpenModel openModel, int i)
        {
            SyneLin.OpenModel.Material.Material plateMat = OpenModelHelper.MaterialConvertor(this, openModel, plate.Material);

            Hashtable outData = new Hashtable();
            // Fills outData with the double report values named in AttributeNames. ParameterKeyC
            // must be among them, because its entry is unboxed straight to double below.
            plate.GetDoubleReportProperties(AttributeNames, ref outData);

            // Tolerance is the report value times 0.001, so 2 becomes 0.002. The contour vertices
            // below are scaled by the same factor.
            var platedata = new SyneLin.OpenModel.Connection.PlateData()
            {
                Tolerance = (double)outData[ParameterKeyC] * 0.001,
                GUID = i,
                Material = plateMat.Name,
                OriginalModelId = i.ToString()
            };
            CoordinateSystem coordinateSystem = plate.GetCoordinateSystem();

            TeklaToLORDERELTools.SetDirection(coordinateSystem.Origin, coordinateSystem.AxisX);
            TeklaToLORDERELTools.SetDirection(coordinateSystem.Origin, coordinateSystem.AxisY);

            List<Point3D> localVertexList = new List<Point3D>();
            // Vertices keep contour order. That order decides both the local axes and the order of
            // the outline segments.
            foreach (ContourPoint child in startPoint.Contour.ContourPoints)
            {
                localVertexList.Add(child.ToPoint3D());
            }

            // The first vertex is used as a point, not a direction: it becomes the origin of trMat
            // and the stored CoordinateSystem, and it is scaled by 0.001 like the contour vertices.
            Vector3D normalToPlateDir = new Vector3D(localVertexList[0].X, localVertexList[0].Y, localVertexList[0].Z);
            normalToPlateDir = normalToPlateDir * 0.001;
            // First edge - second point in local coordinate system if it is changed
            Vector3D firstEdgeDir = localVertexList[1] - localVertexList[0];
            // Gives the unit direction of the first edge, from vertex 0 to vertex 1, which is
            // stored as DirectionPlus1.
            firstEdgeDir = firstEdgeDir.GetNormal(0.001);

            firstEdgeDir.Normalize();

            CI.Geometry3D.Vector3D axisDir1 = firstEdgeDir.ToCIVector();

            // The first edge is kept unnormalized so that the cross products below use its raw
            // length.
            Vector3D firstEdgeDirPlus1 = localVertexList[1] - localVertexList[0];

            Vector3D secondEdge = localVertexList[2] - localVertexList[1];

            // Dir +  2== cross product between axist 1 and edge
            Vector3D dirPlus2 = Vector3D.CrossProduct(firstEdgeDirPlus1, secondEdge);

            // In case the cross product is zero or another wise invalid
            if (dirPlus2.Length == 0)
            {
                // A zero cross product means the first two edges are parallel or a vertex repeats;
                // a later vertex that is off the first edge's line is then used instead.
                for (int k = 3; k < localVertexList.Count && dirPlus2.Length == 0; k++)
                {
                    // Example: the vertices (0,0,0), (1000,0,0), (2000,0,0) and (2000,1000,0) have
                    // parallel first edges, so the first product is zero. Then k = 3 gives
                    // (1000,0,0) x (2000,1000,0) = (0,0,1000000), which normalizes to (0,0,1).
                    dirPlus2 = Vector3D.CrossProduct(firstEdgeDirPlus1, localVertexList[k] - localVertexList[0]);
                }
            }

            dirPlus2 = dirPlus2.GetNormal(0.001);

            dirPlus2.Normalize();

            CI.Geometry3D.Vector3D axisDir2 = dirPlus2.ToCIVector();

            // The product of the two axis directions is what gets stored as NormalVector further
            // down.
            CI.Geometry3D.Vector3D dirPlus3 = axisDir2 * axisDir1;

            // trMat uses the scaled first vertex as origin together with the three directions.
            // Every contour vertex is mapped through it before its Z is dropped.
            CI.Geometry3D.Matrix44 trMat = CI.Geometry3D.Matrix44.ModelTransformation(normalToPlateDir.ToCIPoint(), dirPlus3, axisDir1, axisDir2);

            PlateData myPlate = platedata;

            // Coordinate system
            {
                SyneLin.OpenModel.Geometry3D.Point3D point3D = new SyneLin.OpenModel.Geometry3D.Point3D();
                {
                    point3D.X = normalToPlateDir.X;
                    point3D.Y = normalToPlateDir.Y;
                    point3D.Z = normalToPlateDir.Z;
                }

                // CoordinateSystem holds only this origin point, in the same 0.001 scale as the
                // contour.
                myPlate.CoordinateSystem = point3D;
            }

            // Normal
            {
                SyneLin.OpenModel.Geometry3D.Vector3D modelVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
                {
                    modelVector.X = dirPlus3.X;
                    modelVector.Y = dirPlus3.Y;
                    modelVector.Z = dirPlus3.Z;
                }

                myPlate.NormalVector = modelVector;
            }

            // First vector in plane plate
            {
                SyneLin.OpenModel.Geometry3D.Vector3D modelVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
                {
                    modelVector.X = axisDir1.X;
                    modelVector.Y = axisDir1.Y;
                    modelVector.Z = axisDir1.Z;
                }

                myPlate.DirectionPlus1 = modelVector;
            }
            // Second vector in plane plate
            {
                SyneLin.OpenModel.Geometry3D.Vector3D modelVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
                {
                    modelVector.X = axisDir2.X;
                    modelVector.Y = axisDir2.Y;
                    modelVector.Z = axisDir2.Z;
                }

                myPlate.DirectionPlus2 = modelVector;
            }


            // Controur
            {
                Point3D internalPoint = new Point3D();
                {
                    internalPoint.X = localVertexList[0].X * 0.001;
                    internalPoint.Y = localVertexList[0].Y * 0.001;
                    internalPoint.Z = localVertexList[0].Z * 0.001;
                }

                // After the transform only X and Y are kept, and they become the outline start
                // point.
                internalPoint = trMat.Transform(internalPoint);

                System.Windows.Point pts = new System.Windows.Point(internalPoint.X, internalPoint.Y);

                var region = new SyneLin.OpenModel.Geometry2D.Region2D();
                region.Outline = new SyneLin.OpenModel.Geometry2D.PolyLine2D();
                region.Outline.StartPoint = new SyneLin.OpenModel.Geometry2D.Point2D();
                region.Outline.StartPoint.X = pts.X;
                region.Outline.StartPoint.Y = pts.Y;

                myPlate.Contour = region;
            }

            // Each later vertex becomes the end point of a LineSegment2D appended to the outline.
            // So n vertices give one start point and n-1 segments, in contour order.
            for (int noVertex = 1; noVertex < localVertexList.Count; noVertex++)
            {
                var internalPoint = new Point3D();
                internalPoint.X = localVertexList[noVertex].X * 0.001;
                internalPoint.Y = localVertexList[noVertex].Y * 0.001;
                internalPoint.Z = localVertexList[noVertex].Z * 0.001;

                var vector3D = internalPoint;
                vector3D = trMat.Transform(vector3D);
                var pts = new System.Windows.Point(vector3D.X, vector3D.Y);

                // Segments is read from the outline created above and added to in place, so each
                // pass extends the same list.
                var actualRegion = myPlate.Contour.Outline.Segments;

                var extraLine = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
                var extraPoint = new SyneLin.OpenModel.Geometry2D.Point2D();
                extraPoint.X = pts.X;
                extraPoint.Y = pts.Y;
                extraLine.EndPoint = extraPoint;
                actualRegion.Add(extraLine);
            }
            return myPlate;
        }

        /// <summary>
        /// Create SyneLin.OpenModel.Connection.PlateData from Tekla.Structures.Model.ContourPlate
        /// </summary>
        /// <param name="openModel"></param>
        /// <param name="conDescriptor"></param>
        public void AddPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // plateId is passed by reference to every builder, so whatever value one call leaves
            // in it is where the next part's call starts.
            int plateId = 1;
            // Parts that are not a Beam, PolyBeam or ContourPlate match no branch and are passed
            // over.
            foreach (Part mainModelPart in conDescriptor.MainModel)
            {
                if (mainModelPart is Beam beam)
                {
                    // Any exception from a builder is caught and ignored. A part that fails to
                    // convert is skipped, and the loop goes on with the next part.
                    try
                    {
                        AddBeamCuts(openModel, beam, conDescriptor, ref plateId);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (mainModelPart is PolyBeam polyBeam)
                {
                    try
                    {
                        AddPolyBeamCuts(openModel, polyBeam, conDescriptor, ref plateId);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (mainModelPart is ContourPlate contour)
                {
                    try
                    {
                        PlateData myPlate = CreatePlateData(openModel, contour, conDescriptor, ref plateId);
                    }
                    catch (Exception)
                    {
                    }
                }
            } //MainModel
        } // plates
    }
}
