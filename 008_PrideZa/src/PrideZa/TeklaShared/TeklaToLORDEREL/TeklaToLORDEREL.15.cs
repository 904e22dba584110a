/*
 * Converts Tekla geometry into open model data, scaling millimetre coordinates to metres with
 * PluginFormsLogic.ModelConvert.MillimeterToMeter. AddNodeToOpenModel reuses a stored point that
 * lies within rounding distance of the new one and otherwise appends a new point, and
 * FindExistingNode only looks points up by exact match. AddFoldedPlates walks each bent plate's
 * geometry sections in order, turning flat polygon sections into plates and cylindrical sections
 * into bends that reference the plates on either side. Each resulting folded plate is appended to
 * the last connection in openModel.Connections, and one connection is created if the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Enums;
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.LinkTools;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// Adds new node to open model (json). If a node already exisit then old node is return.
        /// Transform coorditades from Tekla to Ides
        /// </summary>
        public Point3D AddNodeToOpenModel(Tekla.Structures.Geometry3d.Point point1, OpenModel openStructModel)
        {
            // The key is built from the raw millimetre coordinates, joined with semicolons, using
            // the invariant culture so the decimal separator does not depend on the machine's
            // locale.
            string pointKey = string.Concat(
                point1.X.ToString("", CultureInfo.InvariantCulture), ";",
                point1.Y.ToString("", CultureInfo.InvariantCulture), ";",
                point1.Z.ToString("", CultureInfo.InvariantCulture));

            // The id is fetched before the duplicate check, so ConversionPointIdTable is queried
            // even when an existing point is returned below.
            int teklaTypePointID = ConversionPointIdTable.GetId(pointKey);

            // Stored points are in metres, so the Tekla value is scaled before comparing, and a
            // difference that rounds to zero at six decimals counts as a match. For example,
            // 1000.0004 mm gives 1.0000004 m, a difference of 4e-7 from 1.0, which rounds to 0.
            Point3D point = openStructModel.Points.Find(x => Math.Round(Math.Abs(x.X - point1.X * PluginFormsLogic.ModelConvert.MillimeterToMeter), 6) == 0
                                           && Math.Round(Math.Abs(x.Y - point1.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter), 6) == 0
                                           && Math.Round(Math.Abs(x.Z - point1.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter), 6) == 0);
            if (point != null)
            {
                return point;
            }

            Point3D newPoint = new Point3D();
            newPoint.X = point1.X * PluginFormsLogic.ModelConvert.MillimeterToMeter;
            newPoint.Y = point1.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter;
            newPoint.Z = point1.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter;

            newPoint.Id = teklaTypePointID;
            newPoint.Name = newPoint.Id.ToString();
            openStructModel.Points.Add(newPoint);
            return newPoint;
        }

        /// <summary>
        /// Unlike AddNodeToOpenModel, this compares the scaled coordinates with exact equality, so
        /// a point that differs only by floating-point noise is not found and null is returned.
        /// </summary>
        private Point3D FindExistingNode(Tekla.Structures.Geometry3d.Point point1, OpenModel openStructModel, int teklaTypePointID = 0)
        {
            Point3D point = openStructModel.Points.Find(x => x.X == point1.X * PluginFormsLogic.ModelConvert.MillimeterToMeter
                                           && x.Y == point1.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter
                                           && x.Z == point1.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter);
            if (point != null)
            {
                return point;
            }

            return null;
        }

        /// <summary>
        /// Two NaNs count as equal, and so do any two infinities, whatever their signs. If only one
        /// value is NaN, the difference is NaN and the comparison below yields false.
        /// </summary>
        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
        {
            if ((Double.IsNaN(leftValue) && Double.IsNaN(rightValue)) || (Double.IsInfinity(leftValue) && Double.IsInfinity(rightValue)))
                return true;

            return Math.Abs(leftValue - rightValue) <= tolerance;
        }

        public void AddFoldedPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // The id is declared outside the loop, so plate ids keep counting across all bent
            // plates passed in one call and restart at 1 on the next call.
            int id = 1;
            foreach (BentPlate bentPLate in conDescriptor.FoldedPlates)
            {
                FoldedPlateData fpd = new FoldedPlateData()
                {
                    Plates = new List<PlateData>(),
                    Bends = new List<BendData>()
                };

                GeometrySectionEnumerator geomSec = bentPLate.Geometry.GetGeometryEnumerator();

                bentPLate.Geometry.GetGeometrySections().ToList();
                // Sections are visited in geometric order, which is what lets each bend be tied to
                // the plate just before it and the plate that follows.
                while (geomSec.MoveNext())
                {
                    if (geomSec.Current != null)
                    {
                        if (geomSec.Current.GeometryNode is PolygonNode polygonNode)
                        {
                            // Each flat section becomes one plate with the current id, and id is
                            // then advanced to the id the next plate will receive.
                            PlateData plate = CreatePlateFromBentPlate(polygonNode, bentPLate, openModel, id);
                            id++;
                            fpd.Plates.Add(plate);
                        }
                        else if (geomSec.Current.GeometryNode is CylindricalSurfaceNode cylindricalNode)
                        {
                            // For example, after the plate with id 1 is added, id is 2, so this
                            // bend gets From = 1 and To = 2, and the next polygon becomes plate 2.
                            BendData bd = new BendData();
                            bd.BendingRadius = cylindricalNode.Surface.Radius * PluginFormsLogic.ModelConvert.MillimeterToMeter;
                            bd.From = id - 1;
                            bd.To = id;

                            bd.Point1OfSideBoundary1 = new Point3D()
                            {
                                X = cylindricalNode.Surface.SideBoundary1.Point1.X * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Y = cylindricalNode.Surface.SideBoundary1.Point1.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Z = cylindricalNode.Surface.SideBoundary1.Point1.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter
                            };
                            bd.EndPoint1OfSideBoundary1 = new Point3D()
                            {
                                X = cylindricalNode.Surface.SideBoundary1.Point2.X * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Y = cylindricalNode.Surface.SideBoundary1.Point2.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Z = cylindricalNode.Surface.SideBoundary1.Point2.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter
                            };
                            bd.Point1OfSideBoundary2 = new Point3D()
                            {
                                X = cylindricalNode.Surface.SideBoundary2.Point1.X * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Y = cylindricalNode.Surface.SideBoundary2.Point1.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Z = cylindricalNode.Surface.SideBoundary2.Point1.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter
                            };
                            bd.EndPoint1OfSideBoundary2 = new Point3D()
                            {
                                X = cylindricalNode.Surface.SideBoundary2.Point2.X * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Y = cylindricalNode.Surface.SideBoundary2.Point2.Y * PluginFormsLogic.ModelConvert.MillimeterToMeter,
                                Z = cylindricalNode.Surface.SideBoundary2.Point2.Z * PluginFormsLogic.ModelConvert.MillimeterToMeter
                            };

                            // The bending direction is a direction rather than a position, so it
                            // is copied without the millimetre-to-metre scaling.
                            bd.BendLineDirection = new Vector3D()
                            {
                                X = ((Point)cylindricalNode.Surface.BendingDirection).X,
                                Y = ((Point)cylindricalNode.Surface.BendingDirection).Y,
                                Z = ((Point)cylindricalNode.Surface.BendingDirection).Z
                            };
                            fpd.Bends.Add(bd);
                        }
                    }
                }

                // ensure that at least one connection exists
                if (openModel.Connections.Count == 0)
                    openModel.Connections.Add(new ConnectionData());

                // add new folded plate to the last connection
                List<FoldedPlateData> lastSet = openModel.Connections[openModel.Connections.Count - 1].FoldedPlates;
                // A connection can exist without a folded-plate list, whether it was created just
                // above or already in the model, so the list is created and attached before the
                // first add.
                if (lastSet == null)
                {
                    lastSet = new List<FoldedPlateData>();
                    openModel.Connections[openModel.Connections.Count - 1].FoldedPlates = lastSet;
                }

                lastSet.Add(fpd);
            }
        }

    }
}
