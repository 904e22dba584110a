/*
 * Converts an Advance Steel selection into an OpenModel connection. AddBeams creates the
 * connection point node, appends a ConnectionData with the same id and converts the selected
 * beams. AddConnedtedItems then walks every CAD object of the selection and hands plates, folded
 * plates, bolt and anchor patterns, weld points and extra beams to their converters. Nodes are
 * shared by position through AddNodeToOpenModel, which returns an existing Point3D that matches
 * the point instead of adding a new one. AddConnedtedItems and AddCutBeamByBeams work on the last
 * entry of openModel.Connections, so AddBeams must run first to append that entry.
 */
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.CADCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.LinkTools;
using Singletons;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        #region Functions

        public void AddBeams(OpenModel openModel, SelectionDescriptor selection)
        {
            var connectionPoint = new ConnectionPoint();
            // The connection point is looked up by position, so a node already in the model at
            // this point is reused rather than duplicated.
            Point3D node = AddNodeToOpenModel(new Point3d(
                selection.ConnectionPoint.x,
                selection.ConnectionPoint.y,
                selection.ConnectionPoint.z), openModel);

            connectionPoint.Point = new ReferenceElement(node);

            // Handles are sorted before joining, so the key passed to GetNewId is the same
            // whatever order the beams were picked in.
            List<string> beamGuids = new List<string>();
            foreach (Beam beam in selection.Beams)
            {
                beamGuids.Add(beam.Handle);
            }
            beamGuids.Sort();
            connectionPoint.Id = ConversionSelectionIdTable.GetNewId(string.Join(StringResources.Get(92), beamGuids));
            connectionPoint.Name = string.Format(StringResources.Get(1981), connectionPoint.Id);

            var connectionData = openModel.Connections;
            // The ConnectionData shares the connection point's id and is appended at the end,
            // where later steps look for the current connection.
            var cd = new ConnectionData();
            cd.Id = connectionPoint.Id;
            connectionData.Add(cd);

            // Beams are converted only after the ConnectionData is appended, so it is the last
            // connection while they are added.
            foreach (Beam beam in selection.Beams)
            {
                AddBeamToOpenModel(openModel, beam, connectionPoint, false);
            }

            // The connection point object is added to the model only after its id, name and beams
            // are set.
            openModel.AddObject(connectionPoint);
        }

        public void AddConnedtedItems(OpenModel openModel, SelectionDescriptor selection)
        {
            // get components

            foreach (var id in selection.AllCadObjectIds)
            {
                // Ids that do not resolve to a FilerObject are skipped.
                FilerObject fo = FilerObject.GetFilerObject(id.GetInternalObject());

                if (fo == null)
                {
                    continue;
                }

                switch (fo.ObjectType)
                {
                    case FilerObject.eObjectType.kPlate:
                        {
                            var plate = fo as Plate;

                            PlateData plateData = ConvertPlateToLorderel(openModel, plate, true);
                            break;
                        }
                    case FilerObject.eObjectType.kFoldedPlate:
                        {
                            var foldedPlate = fo as FoldedPlate;

                            AddFoldedPlateToLorderel(openModel, foldedPlate);
                            break;
                        }
                    case FilerObject.eObjectType.kScrewBoltPattern:
                        {
                            var screwBoltPattern = fo as ScrewBoltPattern;
                            // Inside this switch, continue moves straight on to the next object id
                            // when the cast fails.
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }

                    case FilerObject.eObjectType.kFinitRectScrewBoltPattern:
                        {
                            var screwBoltPattern = fo as FinitRectScrewBoltPattern;
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }

                    case FilerObject.eObjectType.kInfinitRectScrewBoltPattern:
                        {
                            var screwBoltPattern = fo as InfinitRectScrewBoltPattern;
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }

                    case FilerObject.eObjectType.kInfinitMidScrewBoltPattern:
                        {
                            var screwBoltPattern = fo as InfinitMidScrewBoltPattern;
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }

                    case FilerObject.eObjectType.kCircleScrewBoltPattern:
                        {
                            var screwBoltPattern = fo as CircleScrewBoltPattern;
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }

                    // A single bolt is cast to the ScrewBoltPattern base type and converted the
                    // same way as a pattern.
                    case FilerObject.eObjectType.kScrewBoltPatternSingle:
                        {
                            var screwBoltPattern = fo as ScrewBoltPattern;
                            if (screwBoltPattern == null)
                                continue;

                            AddBoltsToLorderel(openModel, screwBoltPattern);
                            break;
                        }
                    
                    case FilerObject.eObjectType.kAnchorPattern:
                    {
                        var anchorPattern = fo as AnchorPattern;
                        if (anchorPattern == null)
                            continue;

                        AddBoltsToLorderel(openModel, anchorPattern);
                        break;
                    }

                    case FilerObject.eObjectType.kWeldPoint:
                    {
                        var singleWeldPoint = fo as WeldPoint;
                        if (singleWeldPoint == null)
                            continue;

                        AddSingleWeldPointToLorderel(openModel, singleWeldPoint);
                        break;
                    }

                    // A beam becomes an extra member only if it is not already one of the
                    // connection's beams.
                    case FilerObject.eObjectType.kBeam:
                        {
                            var beam = fo as Beam;

                            if (beam != null)
                            {
                                bool beamInConnection = true;

                                // check if beam is element/member of the main member - some index in lastConnection
                                List<BeamData> li = openModel.Connections[openModel.Connections.Count - 1].Beams;
                                foreach (string sequencenumber in li.Select(l => l.MemberLabel))
                                {
                                    // A match compares the member label string with the beam's
                                    // sequence number text. For example, a beam with sequence
                                    // number 12 matches a label of "12" and is then skipped.
                                    string asBeamId = beam.SequenceNumber.ToString();
                                    if (sequencenumber == asBeamId)
                                    {
                                        beamInConnection = false;
                                        break;
                                    }
                                }

                                if (beamInConnection)
                                    AddMembersToLorderel(openModel, beam);
                            }
                            break;
                        }
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Two NaNs count as equal, and so do any two infinities, because IsInfinity is true for
        /// both signs. Otherwise the absolute difference is compared with the tolerance. With the
        /// default tolerance, 1.0 against 1.0 + 1e-11 gives true and 1.0 against 1.001 gives false.
        /// </summary>
        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
        {
            if ((double.IsNaN(leftValue) && double.IsNaN(rightValue)) || (double.IsInfinity(leftValue) && double.IsInfinity(rightValue)))
            {
                return true;
            }

            return Math.Abs(leftValue - rightValue) <= tolerance;
        }

        /// <summary>
        /// add/create a node to OpenModel if node doesn't exist or return the existing node
        /// </summary>
        /// <param name="point1">Point in Advance Steel coordinates</param>
        /// <param name="openStructModel">Open model to add the node to</param>
        /// <returns>Node created new or found similar</returns>
        public Point3D AddNodeToOpenModel(Point3d point1, OpenModel openStructModel)
        {
            var pointFilter = new PointMatchFilter();
            pointFilter.Origin = point1;
            int nodeId;
            // The id key joins the three formatted coordinates with no separator. It is built
            // before the lookup, so GetNewId is called even when an existing node is returned.
            nodeId = ConversionPointIdTable.GetNewId(string.Concat(
                pointFilter.Origin.x.ToString(StringResources.Get(1998), System.Globalization.CultureInfo.CurrentCulture),
                pointFilter.Origin.y.ToString(StringResources.Get(1998), System.Globalization.CultureInfo.CurrentCulture),
                pointFilter.Origin.z.ToString(StringResources.Get(1998), System.Globalization.CultureInfo.CurrentCulture)));

            // Find returns the first node that IsSamePoint accepts for the filter's origin. If a
            // match is found, that node is returned unchanged.
            var si = openStructModel.Point3D.Find(pointFilter.IsSamePoint);
            if (si != null)
            {
                return si;
            }

            // The new node stores the coordinates multiplied by 0.001. For example, an input x of
            // 2500 becomes 2.5.
            var node = new Point3D();

            // scale coordinates to the model's units
            node.X = pointFilter.Origin.x * 0.001;
            node.Y = pointFilter.Origin.y * 0.001;
            node.Z = pointFilter.Origin.z * 0.001;
            // The node's name is its numeric id as text.
            node.Id = nodeId;
            node.Name = node.Id.ToString();
            
            openStructModel.Point3D.Add(node);

            return node;
        }

        /// <summary>
        /// Works on the last connection in openModel.Connections. It returns at once when the model
        /// has no connections.
        /// </summary>
        public void AddCutBeamByBeams(OpenModel openModel)
        {
            int connectionsCount = openModel.Connections.Count;
            if (connectionsCount == 0)
                return;
            // The CutBeamByBeams list is created only when missing, so entries that are already
            // there are kept.
            if (openModel.Connections[connectionsCount - 1].CutBeamByBeams == null)
            {
                openModel.Connections[connectionsCount - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
            }
            // Each entry of connectionDescriptor.ObjectsJoinedToStiffenerOrPlate is passed, key
            // and value, to CreateDacCutBeamByBeam.
            foreach (var item in connectionDescriptor.ObjectsJoinedToStiffenerOrPlate)
            {
                CreateDacCutBeamByBeam(item.Key, item.Value, openModel);
            }
        }
        #endregion
    }
}
