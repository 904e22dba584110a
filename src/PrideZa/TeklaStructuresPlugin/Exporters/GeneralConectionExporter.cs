/*
 * Recreates one connection from an open-model description inside the Tekla model. ModelConnection
 * drives the flow: the user picks an origin, the context receives the open model and the matching
 * connection data, and then the connected members are inserted. After that come cuts and fittings
 * per beam, bolt grids, beam-by-beam boolean cuts, plates and welds, and finally a commit. Tekla
 * objects are produced by the context from open-model items, so its OpenModel and
 * ActualConnectionData must be set before those conversions run.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Plugin;
using PrideZa.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using BooleanPart = Tekla.Structures.Model.BooleanPart;
using CoordinateSystem = Tekla.Structures.Geometry3d.CoordinateSystem;
using Line = Tekla.Structures.Geometry3d.Line;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal class GeneralConectionExporter : IConnectionExporter
    {
        /// <summary>
        /// Shared with the converters; ModelConnection overwrites its OpenModel and
        /// ActualConnectionData on each call.
        /// </summary>
        private readonly IExportContext context;

        public GeneralConectionExporter(IExportContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Throws if the model is not connected or the pick returns no point, so nothing is
        /// inserted in either case.
        /// </summary>
        private void SelectPositionOfConnection(ConnectionPoint connection)
        {
            if (!context.TeklaModel.GetConnectionStatus())
                throw new Exception("general.exporterror.nomodel");

            Point origin = new Picker().PickPoint("general.origin" + connection.Name + "general.units.length");
            if (origin == null)
                throw new Exception("general.exporterror.transformingaxis");
            // The picked origin reaches the context's coordinate setup before any object is
            // converted.
            context.SetUpGlobalCoordSystemOfTeklaModel(origin);
        }

        public void ModelConnection(OpenModel openModel, ConnectionPoint connection)
        {
            // The origin is picked first, because the conversions below depend on the coordinate
            // setup.
            this.SelectPositionOfConnection(connection);
            this.context.OpenModel = openModel;
            // Null when no connection data has ConNo equal to the point's Id; the
            // null-conditionals below and the guard further down handle that.
            ConnectionData connectionData = openModel.Connections.FirstOrDefault(data => data.ConNo == connection.Id);
            this.context.ActualConnectionData = connectionData;
            // A lazy query, so each Any call below re-runs it. It is null when connectionData is
            // null.
            IEnumerable<OpenElementId> openElementIdList = connectionData?.Beams.Where(b => b.IsAdded)?.Select(b => this.context.OpenModel.GetMember1D(b.AddedMember.Id));
            foreach (ConnectedMember connectedMember in connection.ConnectedMembers)
            {
                OpenElementId member1D = this.context.OpenModel.GetMember1D(connectedMember.MemberId.Id);
                Beam teklaStructureObject = ExportDispatcherExtensions.GetTeklaStructureObject<Beam>(this.context, member1D);
                // Members the context cannot convert to a Beam are skipped.
                if (teklaStructureObject != null)
                {
                    // Members recorded as added in the connection data are renamed, then inserted
                    // like the others.
                    bool? isAddedMember = openElementIdList?.Any(n => n == member1D);
                    // A null result (no connection data) counts as false, so the member keeps its
                    // name.
                    if (isAddedMember.GetValueOrDefault())
                        teklaStructureObject.Name = "general.exportobjecttype.plate";
                    teklaStructureObject.Insert();
                    // Runs after each insert, before the next member is converted.
                    this.context.SaveTeklaObjectToObjectDispatcher();
                }
            }
            if (connectionData != null)
            {
                foreach (BeamData beamData in connectionData.Beams)
                {
                    foreach (CutData cut in beamData.Cuts.EnsureNotNull())
                    {
                        Point planePoint = ExportDispatcherExtensions.GetTeklaStructureObject<Point>(this.context, cut.PlanePoint);
                        Beam beam = ExportDispatcherExtensions.GetTeklaStructureObject<Beam>(this.context, beamData);
                        ArrayList lineFromBeam = beam.GetReferenceLine(false);
                        CoordinateSystem coordinateSystem = beam.GetCoordinateSystem();
                        // The first and last points of the reference line are the beam's end
                        // points.
                        Point point1 = lineFromBeam[0] as Point;
                        Point point2 = lineFromBeam[lineFromBeam.Count - 1] as Point;
                        double referenceLineLength = Distance.PointToPoint(point1, point2);
                        // A plane point lying on the beam between its ends is no farther than the
                        // beam length from either end. Example: a 1000-long beam from x=0 with the
                        // plane point at x=1200 gives 1200 > 1000, so a fitting is added beyond
                        // that end.
                        if (Distance.PointToPoint(point1, planePoint) > referenceLineLength || Distance.PointToPoint(planePoint, point2) > referenceLineLength)
                        {
                            Vector vector = coordinateSystem.AxisX;
                            vector.Normalize();
                            // The beam's X axis is flipped to face the same way as the cut normal.
                            // Example: axis (1,0,0) with normal (-1,0,0) gives a dot product of
                            // -1, so the axis becomes (-1,0,0).
                            if (Vector.Dot(vector, new Vector(cut.NormalVector.X, cut.NormalVector.Y, cut.NormalVector.Z)) < 0.0)
                                vector = vector * -1.0;
                            // Converts a copy of the cut with the aligned normal and an Offset 0.1
                            // larger; the original cut stays unchanged for the CutPlane below.
                            Fitting fitting = ExportDispatcherExtensions.GetTeklaStructureObject<Fitting>(this.context, new CutData
                            {
                                Direction = cut.Direction,
                                Offset = cut.Offset + 0.1,
                                PlanePoint = cut.PlanePoint,
                                NormalVector = new Vector3D
                                {
                                    X = vector.X,
                                    Y = vector.Y,
                                    Z = vector.Z
                                }
                            });
                            if (fitting != null)
                            {
                                // Father is set before Insert so the fitting belongs to this beam.
                                fitting.Father = beam;
                                fitting.Insert();
                            }
                        }
                        // The cut plane is added for every cut, whether or not a fitting was
                        // added.
                        CutPlane cutPlane = ExportDispatcherExtensions.GetTeklaStructureObject<CutPlane>(this.context, cut);
                        if (cutPlane != null)
                        {
                            cutPlane.Father = beam;
                            cutPlane.Insert();
                        }
                    }
                }
                this.GetTeklaBoltGroups(connectionData);
                foreach (CutBeamByBeamData cutBeamByBeam in connectionData.CutBeamByBeams)
                {
                    BooleanPart booleanPart = ExportDispatcherExtensions.GetTeklaStructureObject<BooleanPart>(this.context, cutBeamByBeam);
                    // Checked before inserting, so a boolean part that already has a valid
                    // identifier is not inserted again.
                    bool isInModel = booleanPart?.Identifier.IsValid() == true;
                    if (booleanPart != null)
                    {
                        if (!isInModel)
                            booleanPart.Insert();
                    }
                }
            }
            // Called outside the null check; both helpers accept a null connectionData.
            this.GetTeklaPlates(connectionData);
            this.GetTeklaWelds(connectionData);
            // Commits once, after all of this connection's inserts.
            this.context.TeklaModel.CommitChanges();
        }

        /// <summary>
        /// Only plates whose converted Name equals the plate marker string are inserted. A null
        /// list gives a loop bound of 0.
        /// </summary>
        private void GetTeklaPlates(ConnectionData connectionData)
        {
            List<PlateData> plateDataList = connectionData?.Plates;
            for (int index = 0; index < (plateDataList != null ? plateDataList.Count : 0); ++index)
            {
                ContourPlate teklaStructureObject = this.context.GetTeklaStructureObject<ContourPlate>(plateDataList[index]);
                if (teklaStructureObject != null && teklaStructureObject.Name == "general.exportobjecttype.plate")
                {
                    teklaStructureObject.Insert();
                }
            }
        }

        /// <summary>
        /// Welds come from both the weld entries and the beam-by-beam cut entries; conversions that
        /// return null are skipped.
        /// </summary>
        private void GetTeklaWelds(ConnectionData connectionData)
        {
            List<WeldData> weldDataList = connectionData?.Welds;
            for (int index = 0; index < (weldDataList != null ? weldDataList.Count : 0); ++index)
            {
                Weld teklaStructureObject = ExportDispatcherExtensions.GetTeklaStructureObject<Weld>(context, weldDataList[index]);
                if (teklaStructureObject != null)
                    teklaStructureObject.Insert();
            }
            List<CutBeamByBeamData> beamByBeamDataList = connectionData?.CutBeamByBeams;
            for (int index = 0; index < (beamByBeamDataList != null ? beamByBeamDataList.Count : 0); ++index)
            {
                Weld teklaStructureObject = ExportDispatcherExtensions.GetTeklaStructureObject<Weld>(context, beamByBeamDataList[index]);
                if (teklaStructureObject != null)
                    teklaStructureObject.Insert();
            }
        }

        /// <summary>
        /// Unlike the plate and weld helpers, this reads connectionData without a null check, so it
        /// is only called inside the non-null branch.
        /// </summary>
        private void GetTeklaBoltGroups(ConnectionData connectionData)
        {
            List<BoltGrid> boltGridList = connectionData.BoltGrids;
            for (int index = 0; index < (boltGridList != null ? boltGridList.Count : 0); ++index)
            {
                BoltGrid boltGrid = boltGridList[index];
                BoltGroup teklaStructureObject = this.context.GetTeklaStructureObject<BoltGroup>(boltGrid);
            }
        }
    }
}
