/*
 * Converts imported plate and weld descriptors into operation commands that are added to
 * ConnData.OpCommands. Each command's Id and dictionary key is the shared OperationId counter,
 * which goes up by one after every command that is added. Plates get a coordinate system measured
 * from the connection's main point, a region taken from 2D geometry or from a region string, and a
 * material from MatProvider. The plate data is written into library data through
 * GeneralPlateLibCmd, and the plate's OriginalModelId is recorded in PltIdMap. Welds reference
 * beams and parts through path strings built from operation ids, and a key kept in WeldPartsSet
 * stops the same edge-to-surface weld from being added twice. IsWeldInRegion sorts a weld by how
 * its ends and midpoint lie on a plate edge segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.WsBasicTypes;
using SyneLin.Connections;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.GeometricItems;
using SyneLin.MPRL;
using LanguageExt.TypeClasses;
using System.Linq.Expressions;
using SyneLin.WsLibCssService;
using System.Windows.Media.Animation;
using CI.Geometry3D.IO.Xml;
using SyneLin.BimToConnections.Service;
using PrideZa.Diagnostics;
using PrideZa.Services;

namespace PrideZa.OpenModelLink
{
    using Region = SyneLin.GeometricItems.Region;
    internal partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Adds one plate as a general-plate command without checking IsNegativeObject and without
        /// setting Imported flags, and advances OperationId; plateId only feeds the fallback name.
        /// </summary>
        private void AddPlate(PlateDescriptor plate, int plateId, ConnectionDescriptor conDescriptor, ConnData connectionData, SyneLin.MPRL.IMprlManager mprl, IConnectionEditorContextProvider? contextProvider = null)
        {
            var platePLC = new GeneralPlateLibCmd(contextProvider);
            GeneralPlateData plateData = new GeneralPlateData();

            // The origin is stored as an offset from MainConnectionPoint, e.g. origin (1,2,0) with
            // main point (1,0,0) gives (0,2,0); the twelve values are this offset followed by the
            // X, Y and Z axis vectors.
            Vector3D gP = new Point3D(plate.Plate.Origin.X, plate.Plate.Origin.Y, plate.Plate.Origin.Z) - conDescriptor.MainConnectionPoint;
            var coordS = new List<double>() { gP.DirectionX, gP.DirectionY, gP.DirectionZ,
                                        plate.Plate.AxisX.X, plate.Plate.AxisX.Y, plate.Plate.AxisX.Z,
                                        plate.Plate.AxisY.X, plate.Plate.AxisY.Y, plate.Plate.AxisY.Z,
                                        plate.Plate.AxisZ.X, plate.Plate.AxisZ.Y, plate.Plate.AxisZ.Z };

            Region region;
            // Structured geometry is used only when it exists and its outline has at least one
            // segment; otherwise the region is parsed from the plate's Region string.
            if (plate.Plate.Geometry != null && plate.Plate.Geometry.Outline.Segments.Count > 0)
            {                
                region = Region2DIOMToRegion(plate.Plate.Geometry);
            }
            else
            {
                region = PolylineHelper.RegionFromString(plate.Plate.Region);
            }

            var matDesc = this.MatProvider.GetSteelMaterial((SyneLin.OpenModel.Material.Material)plate.Material, mprl, MaterialType.msSteelPlate);
            plateData.CustomGeometry = region;
            // The material name is "#" followed by the library id, so an IdeaId of 7 becomes "#7".
            plateData.PlateMaterialName = "#" + matDesc.IdeaId.ToString();
            plateData.Shape = PlateShapeCode.rGenPlt;
            plateData.Thickness = plate.Plate.Thickness;
            plateData.LocRelatedTo = PlateRelatedTo.Local;
            plateData.CoordSystem = coordS;

            plateData.ShapeData = new List<PlateEditorData>();
            // One shape-data entry of part type GP is attached, matching the general plate shape
            // code set above.
            var P = PlateEditorData.Default;
            P.PartType = PartType.GP;
            plateData.ShapeData.Add(P);

            SyneLin.WsLib.LibItemData plateLibData = platePLC.GetDefaultLibData();
            // FromCM writes plateData into the default library data; no editor context is passed
            // here.
            platePLC.FromCM(plateLibData, plateData, null);

            OpCommandData opCommandData = OpCommandData.Default;
            opCommandData.Data = plateLibData;
            opCommandData.CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid;
            // The command Id and its key in OpCommands are both the current OperationId, so they
            // must be set before the counter is incremented at the end.
            opCommandData.Id = OperationId;
            // A blank or whitespace name falls back to the Plate resource text followed by
            // plateId.
            opCommandData.Name = string.IsNullOrWhiteSpace(plate.Plate.Name) ? $"{SyneLin.Connections.Properties.Resources.Plate} {plateId}" : plate.Plate.Name;
            connectionData.OpCommands.Add(OperationId, opCommandData);

            //--- Add mapping for Plate a new ModelId
            if (!conDescriptor.PltIdMap.ContainsKey(plate.Plate.OriginalModelId))
            {
                // Only the first plate with a given OriginalModelId is mapped; a later plate with
                // the same id keeps the earlier operation id in PltIdMap.
                conDescriptor.PltIdMap.Add(plate.Plate.OriginalModelId, OperationId);
            }                   

            ideaLogger.LogDebug("Added " + opCommandData.Name);

            // Incremented only after the command and the mapping are stored, so the next command
            // gets a fresh key.
            OperationId++;
        }

        /// <summary>
        /// Adds a general-plate command for every plate that is not a negative object, in the order
        /// of conDescriptor.Plates, building the data through GetPlateData and marking commands as
        /// imported.
        /// </summary>
        private void AddPlatesInConnection(ConnectionDescriptor conDescriptor, ConnData connectionData, SyneLin.MPRL.IMprlManager mprl, IConnectionEditorContextProvider? contextProvider = null)
        {
            // plateId counts only added plates, so for plates A, negative B, C the fallback names
            // end in 1 and 2.
            int plateId = 1;
            foreach (PlateDescriptor plate in conDescriptor.Plates)
            {
                if (!plate.Plate.IsNegativeObject)
                {
                    // A new library command object is created for each plate.
                    var platePLC = new GeneralPlateLibCmd(contextProvider);
                    GeneralPlateData plateData = GetPlateData(conDescriptor, mprl, plate);

                    SyneLin.WsLib.LibItemData plateLibData = platePLC.GetDefaultLibData();
                    platePLC.FromCM(plateLibData, plateData, null);

                    OpCommandData opCommandData = OpCommandData.Default;
                    opCommandData.Data = plateLibData;
                    opCommandData.CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid;
                    opCommandData.Id = OperationId;
                    // Marks the command as imported, alongside the Imported flag GetPlateData sets
                    // on the plate data itself.
                    opCommandData.Imported = true;
                    opCommandData.Name = string.IsNullOrWhiteSpace(plate.Plate.Name) ? $"{SyneLin.Connections.Properties.Resources.Plate} {plateId}" : plate.Plate.Name;
                    connectionData.OpCommands.Add(OperationId, opCommandData);

                    //--- Add mapping for Plate a new ModelId
                    if (!conDescriptor.PltIdMap.ContainsKey(plate.Plate.OriginalModelId))
                    {
                        conDescriptor.PltIdMap.Add(plate.Plate.OriginalModelId, OperationId);
                    }

                    ideaLogger.LogDebug("Added " + opCommandData.Name);

                    OperationId++;
                    // Both counters move together, but OperationId is shared with welds and other
                    // plates while plateId is local to this loop.
                    plateId++;
                }
            }
        }

        /// <summary>
        /// Builds the same general plate data as AddPlate, but also sets Imported and copies
        /// OriginalModelId onto the result.
        /// </summary>
        private GeneralPlateData GetPlateData(ConnectionDescriptor conDescriptor, SyneLin.MPRL.IMprlManager mprl, PlateDescriptor plate)
        {
            GeneralPlateData plateData = new GeneralPlateData();
            plateData.Imported = true;

            Vector3D gP = new Point3D(plate.Plate.Origin.X, plate.Plate.Origin.Y, plate.Plate.Origin.Z) - conDescriptor.MainConnectionPoint;
            var coordS = new List<double>() { gP.DirectionX, gP.DirectionY, gP.DirectionZ,
                                        plate.Plate.AxisX.X, plate.Plate.AxisX.Y, plate.Plate.AxisX.Z,
                                        plate.Plate.AxisY.X, plate.Plate.AxisY.Y, plate.Plate.AxisY.Z,
                                        plate.Plate.AxisZ.X, plate.Plate.AxisZ.Y, plate.Plate.AxisZ.Z };
            // Same geometry choice as in AddPlate: outline segments present means structured
            // geometry, otherwise the region string.
            Region region;
            if (plate.Plate.Geometry != null && plate.Plate.Geometry.Outline.Segments.Count > 0)
            {
                region = Region2DIOMToRegion(plate.Plate.Geometry);
            }
            else
            {
                region = PolylineHelper.RegionFromString(plate.Plate.Region);
            }

            var matDesc = this.MatProvider.GetSteelMaterial((SyneLin.OpenModel.Material.Material)plate.Material, mprl, MaterialType.msSteelPlate);
            plateData.CustomGeometry = region;
            plateData.PlateMaterialName = "#" + matDesc.IdeaId.ToString(); 

            plateData.Shape = PlateShapeCode.rGenPlt;
            plateData.Thickness = plate.Plate.Thickness;
            plateData.LocRelatedTo = PlateRelatedTo.Local;
            plateData.CoordSystem = coordS;

            plateData.ShapeData = new List<PlateEditorData>();
            var P = PlateEditorData.Default;
            P.PartType = PartType.GP;
            plateData.ShapeData.Add(P);
            // Copying OriginalModelId lets the plate data be tied back to the source model object.
            plateData.OriginalModelId = plate.Plate.OriginalModelId;

            return plateData;
        }

        /// <summary>
        /// Converts a 2D polyline into a Polyline that opens with a start-point segment; line
        /// segments map directly, arc segments become radius, large-arc and direction flags, and
        /// segments of any other type are not added.
        /// </summary>
        private static Polyline GetPolyline(PolyLine2D polyLine2D)
        {           
            Polyline polyline = new Polyline();
            polyline.Segments = new List<Segment>();

            polyline.Segments.Add(Segment.StartPoint(polyLine2D.StartPoint.X, polyLine2D.StartPoint.Y));
            // previosPoint holds the start of the segment being converted, because arc radius,
            // direction and angle are all computed from it.
            System.Windows.Point previosPoint = new(polyLine2D.StartPoint.X, polyLine2D.StartPoint.Y);
            foreach (Segment2D s in polyLine2D.Segments)
            {
                if (s is LineSegment2D)
                {
                    polyline.Segments.Add(Segment.LineSegment(s.EndPoint.X, s.EndPoint.Y));
                    previosPoint = new System.Windows.Point(s.EndPoint.X, s.EndPoint.Y);
                }
                else if (s is ArcSegment2D arc)
                {
                    // The arc is described by its end point and the arc's own Point; the start
                    // comes from previosPoint in the calls below.
                    CI.Geometry2D.CircularArcSegment2D seg = new(new System.Windows.Point( s.EndPoint.X, s.EndPoint.Y), new System.Windows.Point(arc.Point.X, arc.Point.Y));
                    double d = seg.GetRadius(ref previosPoint);
                    // The direction flag is 0 when IsCounterClockwise returns a positive value and
                    // 1 otherwise.
                    int counterClock = seg.IsCounterClockwise(ref previosPoint) > 0 ? 0 : 1;
                    // The large-arc flag is 1 only for angles above 180, so an arc of exactly 180
                    // gets 0.
                    int longArc = seg.GetAngle(ref previosPoint) > 180 ? 1 : 0;
                    polyline.Segments.Add(Segment.ArcSegment(d, longArc, counterClock, s.EndPoint.X, s.EndPoint.Y));
                    // Updating the start point after each line or arc keeps the next arc measured
                    // from the right place.
                    previosPoint = new System.Windows.Point(s.EndPoint.X, s.EndPoint.Y);
                }
            }
            return polyline;
        }

        /// <summary>
        /// Converts a Region2D outline and its openings with GetPolyline; a null openings list
        /// yields an empty Openings list.
        /// </summary>
        public static Region Region2DIOMToRegion(Region2D lorderelRegion)
        {
            Region region = new Region();
            region.Openings = new List<Polyline>();
            region.Outline = GetPolyline(lorderelRegion.Outline);

            foreach (var o in lorderelRegion.Openings.EnsureNotNull())
            {
                region.Openings.Add(GetPolyline(o));
            }

            // When any outline segment is neither Arc nor Line, the region is round-tripped
            // through Clipper simplification instead of being returned as built.
            if (!region.Outline.Segments.TrueForAll(s => s.Type == SegmentType.Arc || s.Type == SegmentType.Line))
            {
                CI.Geometry2D.ClipperController clipperController = new CI.Geometry2D.ClipperController(5, 1e+08);

                var geometryRegion = Geometry2DConvertor.Convert(region);
                var simplifyRegion = clipperController.Simplify(geometryRegion, 5);
                // Of the simplified regions, the one with the most outline segments is kept;
                // FirstOrDefault gives null when simplification returns none.
                var res = simplifyRegion.OrderByDescending(s => s.Outline.Segments.Count).FirstOrDefault();

                return Geometry2DConvertor.Convert(res);
            }

            return region;
        }

        /// <summary>
        /// Adds a weld command from an imported weld descriptor on the edge and surface named by
        /// the candidate; returns weldId unchanged when the same weld key already exists, otherwise
        /// weldId plus one.
        /// </summary>
        private int CreateWeld(int weldId, SyneLin.Connections.Model.MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor, ConnectionDescriptor conDescriptor, ConnData connectionData, IConnectionEditorContextProvider contextProvider)
        {            
            IConnectionEditorContext context = contextProvider.ActualContext;

            var weldLC = new GeneralWeldLibCmd2(contextProvider);

            GeneralWeldData weldData = new GeneralWeldData();
            weldData.Imported = true;
            var weldType = WeldTypeCode.L;
            // The descriptor's weld type is matched to WeldTypeCode by name, replacing the L
            // default; Enum.Parse throws when the name has no matching member.
            weldType = (WeldTypeCode)Enum.Parse(typeof(WeldTypeCode), weldDescriptor.Weld.WeldType.ToString());
            weldData.Weld = new WeldData()
            {
                Size = weldDescriptor.Weld.Thickness,
                WeldType = weldType
            };
                    
            weldData.WeldedEdgeInx = weldCandidate.EdgeIndex;
            if (weldCandidate.EdgePlate.Assembly is ConnectedBeam cb)
            {
                // For tubes, or hollow sections when the candidate is flagged as hollow or
                // uncoiled, the edge is the member itself, so no plate edge path is set.
                if (cb.IsTube() || (cb.IsHollowSection() && weldCandidate.IsHollow_OrUncoiledSection))
                {                          
                    weldData.WeldedPlateEdgePath = null;
                    weldData.WeldedMemberEdgePath = $"BeamByOperationId({cb.OperationId})";
                    if (weldData.Weld.WeldType == WeldTypeCode.L)
                    {
                        // An L type on such a member is changed to UW; other weld types are kept.
                        weldData.Weld.WeldType = WeldTypeCode.UW;
                    }                  
                }
                else
                {
                    weldData.WeldedPlateEdgePath = $"BeamByOperationId({cb.OperationId}).GetPlate({weldCandidate.EdgePlate.Id})";
                    weldData.WeldedMemberEdgePath = $"BeamByOperationId({cb.OperationId})";
                }          
            }
            else
            {
                // When the edge plate is not part of a beam it is addressed directly by its
                // operation id, and no member edge path is set.
                weldData.WeldedPlateEdgePath = $"PartByOperationId({weldCandidate.EdgePlate.OperationId})";
            }

            if (weldCandidate.SurfacePlate.Assembly is ConnectedBeam csb)
            {
                // The surface plate is looked up by id in its beam's plates first.
                if (weldCandidate.SurfacePlate.Assembly.Plates.ContainsKey(weldCandidate.SurfacePlate.Id))
                {
                    weldData.WeldedPlateSurfacePath = $"BeamByOperationId({csb.OperationId}).GetPlate({weldCandidate.SurfacePlate.Id})";
                }
                else
                {
                    // If the id is missing, plates of the same PartType are searched and the last
                    // match wins; with no match the surface plate path is not set here.
                    foreach (var plate in weldCandidate.SurfacePlate.Assembly.Plates.Values)
                    {
                        if (plate.PartType == weldCandidate.SurfacePlate.PartType)
                        {
                            weldData.WeldedPlateSurfacePath = $"BeamByOperationId({csb.OperationId}).GetPlate({plate.Id})";
                        }
                    }
                }                
                weldData.WeldedMemberSurfacePath = $"BeamByOperationId({csb.OperationId})";
            }
            else
            {
                weldData.WeldedPlateSurfacePath = $"PartByOperationId({weldCandidate.SurfacePlate.OperationId})";
            }

            // A positive SurfaceIndex marks an interior weld and records that surface edge; zero
            // or negative leaves the placement unchanged.
            if(weldCandidate.SurfaceIndex > 0)
            {
                weldData.WeldPlacement = GeneralWeldPlacement.Interior;
                weldData.SurfaceEdgeInx = weldCandidate.SurfaceIndex;
            }

            // The key joins edge path, edge index and surface path, e.g.
            // "PartByOperationId(12)E3-BeamByOperationId(5).GetPlate(2)"; member paths and
            // SurfaceIndex are not part of it.
            string key = $"{weldData.WeldedPlateEdgePath}E{weldData.WeldedEdgeInx}-{weldData.WeldedPlateSurfacePath}";

            if (conDescriptor.WeldPartsSet.Contains(key))
            {
                return weldId;
            }
            
            // The key is recorded before the command is built, and the set is shared with
            // CreateSugestedWeld, so either method skips a weld the other already added.
            conDescriptor.WeldPartsSet.Add(key);            
            
            SyneLin.WsLib.LibItemData weldLibData = weldLC.GetDefaultLibData();
            // Unlike plates, welds are converted with the actual editor context, which
            // GeneralWeldLibCmd2 may need to resolve the path strings.
            weldLC.FromCM(weldLibData, weldData, context);

            OpCommandData opCommandData = OpCommandData.Default;
            opCommandData.Data = weldLibData;
            opCommandData.CommandId = ConnectionCmdTypes.GeneralWeldCommand2Guid;
            opCommandData.Id = OperationId;
            opCommandData.Imported = true;

            // A blank descriptor name falls back to "Weld" followed by weldId.
            if (string.IsNullOrWhiteSpace(weldDescriptor.Weld.Name))
            {
                opCommandData.Name = $"Weld {weldId}";
            }
            else
            {
                opCommandData.Name = weldDescriptor.Weld.Name;
            }
            ideaLogger.LogDebug("Added " + opCommandData.Name);

            connectionData.OpCommands.Add(OperationId, opCommandData);
            OperationId++;

            // Pre-increment returns the next free weld number, which the caller passes to its next
            // call.
            return ++weldId;
        }

        /// <summary>
        /// Adds a recommended weld using the candidate's own size and type; unlike CreateWeld it
        /// has no tube or hollow special case and no plate search by PartType.
        /// </summary>
        private int CreateSugestedWeld(int weldId, SyneLin.Connections.Model.MissingWeldInfo weldCandidate, ConnectionDescriptor conDescriptor, ConnData connectionData, IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext context = contextProvider.ActualContext;

            var weldLC = new GeneralWeldLibCmd2(contextProvider);

            GeneralWeldData weldData = new GeneralWeldData();
            weldData.Imported = true;
            weldData.Weld = new WeldData()
            {
                Size = weldCandidate.WeldSize,
                WeldType = weldCandidate.WeldTypeCode
            };

            weldData.WeldedEdgeInx = weldCandidate.EdgeIndex;
            if (weldCandidate.EdgePlate.Assembly is ConnectedBeam cb)
            {
                weldData.WeldedPlateEdgePath = $"BeamByOperationId({cb.OperationId}).GetPlate({weldCandidate.EdgePlate.Id})";
                weldData.WeldedMemberEdgePath = $"BeamByOperationId({cb.OperationId})";
            }
            else
            {
                weldData.WeldedPlateEdgePath = $"PartByOperationId({weldCandidate.EdgePlate.OperationId})";
            }

            if (weldCandidate.SurfacePlate.Assembly is ConnectedBeam csb)
            {
                // The surface plate is always addressed by its own id here, even if the beam's
                // plates do not contain it.
                weldData.WeldedPlateSurfacePath = $"BeamByOperationId({csb.OperationId}).GetPlate({weldCandidate.SurfacePlate.Id})";
                weldData.WeldedMemberSurfacePath = $"BeamByOperationId({csb.OperationId})";
            }
            else
            {
                weldData.WeldedPlateSurfacePath = $"PartByOperationId({weldCandidate.SurfacePlate.OperationId})";
            }

            if (weldCandidate.SurfaceIndex > 0)
            {
                weldData.WeldPlacement = GeneralWeldPlacement.Interior;
                weldData.SurfaceEdgeInx = weldCandidate.SurfaceIndex;
            }

            // Same key format as CreateWeld, so recommended and imported welds on one edge and
            // surface are treated as duplicates.
            string key = $"{weldData.WeldedPlateEdgePath}E{weldData.WeldedEdgeInx}-{weldData.WeldedPlateSurfacePath}";

            if (conDescriptor.WeldPartsSet.Contains(key))
            {                
                return weldId;
            }

            conDescriptor.WeldPartsSet.Add(key);

            SyneLin.WsLib.LibItemData weldLibData = weldLC.GetDefaultLibData();
            weldLC.FromCM(weldLibData, weldData, context);

            OpCommandData opCommandData = OpCommandData.Default;
            opCommandData.Data = weldLibData;
            opCommandData.CommandId = ConnectionCmdTypes.GeneralWeldCommand2Guid;
            opCommandData.Id = OperationId;
            opCommandData.Imported = true;
            // Recommended welds are always named "Recommended weld" followed by weldId.
            opCommandData.Name = string.Format("Recommended weld {0}", weldId);
            ideaLogger.LogDebug("Added " + opCommandData.Name);

            connectionData.OpCommands.Add(OperationId, opCommandData);
            OperationId++;

            return ++weldId;
        }

        /// <summary>
        /// Maps a 1-based edge index to a 3D segment, counting outline segments first and then the
        /// segments of the first opening only.
        /// </summary>
        private static ISegment3D GetSegment3D(IRegion3D region3D, int index)
        {
            // Indexes 0 and 1 both select the first segment.
            if(index > 0)
            {
                index--;
            }
            if (region3D.Outline.Segments.Count() > index)
            {
                return region3D.Outline.Segments.ElementAt(index);
            }
            else if (region3D.Openings.Count() > 0)
            {                
                // E.g. a 4-segment outline with index 6 gives 5, then 5 - 4 = 1, the second
                // segment of the first opening; an index past that opening makes ElementAt throw.
                index -= region3D.Outline.Segments.Count();
                return region3D.Openings.First().Segments.ElementAt(index);
            }

            // null is returned when the index is past the outline and there are no openings.
            return null;
        }

        /// <summary>
        /// Classifies a weld against the candidate's plate edge segment by which of its start, end
        /// and midpoint pass IsPointInSegment, and whether its length matches the segment length
        /// within tollerance.
        /// </summary>
        private WeldInRegion IsWeldInRegion(MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor, System.Windows.Media.Media3D.Point3D connectionPoint, double tollerance = 0.001)
        {

            System.Windows.Media.Media3D.Point3D statPoint = new System.Windows.Media.Media3D.Point3D(weldDescriptor.Weld.Start.X, weldDescriptor.Weld.Start.Y, weldDescriptor.Weld.Start.Z);
            // Weld ends are shifted to be relative to the connection point before testing.
            statPoint = (System.Windows.Media.Media3D.Point3D)(statPoint - connectionPoint);

            bool starInside = IsPointInSegment(weldCandidate, weldDescriptor, statPoint, tollerance);

            System.Windows.Media.Media3D.Point3D endPoint = new System.Windows.Media.Media3D.Point3D(weldDescriptor.Weld.End.X, weldDescriptor.Weld.End.Y, weldDescriptor.Weld.End.Z);
            endPoint = (System.Windows.Media.Media3D.Point3D)(endPoint - connectionPoint);

            bool endInside = IsPointInSegment(weldCandidate, weldDescriptor, endPoint, tollerance);

            System.Windows.Media.Media3D.Point3D midPoint = GeomOperation.GetMidPoint(ref statPoint, ref endPoint);
            bool midInside = IsPointInSegment(weldCandidate, weldDescriptor, midPoint, tollerance);

            double weldLen = GeomOperation.Distance(GeomOperation.ToIndoPoint3D(statPoint), GeomOperation.ToIndoPoint3D(endPoint));
            // The edge index is passed straight to GetSegment3D, so it is read as 1-based there.
            var platesegment = GetSegment3D(weldCandidate.EdgePlate.Geometry, weldCandidate.EdgeIndex);
            double platesegmentLen = GeomOperation.Distance(platesegment.StartPoint, platesegment.EndPoint);

            if (starInside && endInside)
            {
                // Both ends inside with equal lengths means the weld covers the whole edge.
                if (CI.Extension.IsEqual(weldLen, platesegmentLen, tollerance))
                {
                    return WeldInRegion.AllEndsInLenFit;
                }
                else
                {
                    // The midpoint's distances to the segment ends tell where a shorter weld sits:
                    // a near-zero distance means the midpoint lies on a segment end, equal
                    // distances mean it is centred.
                    double distStartMid = GeomOperation.Distance(platesegment.StartPoint, GeomOperation.ToIndoPoint3D(midPoint));
                    double distEndMid = GeomOperation.Distance(platesegment.EndPoint, GeomOperation.ToIndoPoint3D(midPoint));
                    if (CI.Extension.IsZero(distStartMid, 1e-9) || CI.Extension.IsZero(distEndMid, 1e-9))
                    {
                        return WeldInRegion.AllEndsInLenNotFitWeldOnSide;
                    }
                    else if (CI.Extension.IsEqual(distStartMid, distEndMid, tollerance))
                    {
                        // E.g. a 10-long segment with a weld from 3 to 7 has its midpoint at 5, so
                        // both distances are 5 and the weld counts as being on the middle.
                        return WeldInRegion.AllEndsInLenNotFitWeldOnMiddle;
                    }
                    else
                    {
                        return WeldInRegion.AllEndsInLenNotFit;
                    }
                }
            }
            else if (starInside || endInside)
            {
                if (CI.Extension.IsEqual(weldLen, platesegmentLen, tollerance))
                {
                    if (midInside)
                    {
                        return WeldInRegion.OneOfEndsAndMidInLenFit;
                    }
                    else
                    {
                        return WeldInRegion.OneOfEndsInLenFit;
                    }
                }
                else
                {
                    if (midInside)
                    {
                        return WeldInRegion.OneOfEndsAndMidInLenNotFit;
                    }
                    else
                    {
                        return WeldInRegion.OneOfEndsInLenNotFit;
                    }
                }
            }
            else
            {
                // With neither end inside, only the midpoint decides between a length-based result
                // and Outside.
                if (midInside)
                {
                    if (CI.Extension.IsEqual(weldLen, platesegmentLen, tollerance))
                    {
                        return WeldInRegion.MidInLenFit;
                    }
                    else
                    {
                        return WeldInRegion.MidInLenNotFit;
                    }
                }
                else
                {
                    return WeldInRegion.Outside;
                }
            }
        }

    }
}
