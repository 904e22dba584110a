/*
 * Turns a connection descriptor's cut and folded-plate data into operation commands of the
 * connection editor, stored in connectionData.OpCommands under the shared OperationId counter.
 * Each command is built the same way: a data object is filled, converted by a library command
 * through GetDefaultLibData and FromCM, wrapped in an OpCommandData, added under the current
 * OperationId, and then OperationId is increased. AddFoldedPlates adds each folded plate's flat
 * plates, then fills each bend with thin strip plates that follow the bend arc. It records in
 * RelationWeldFoldedPlates which plate edges the strips join. All folding geometry is worked out
 * relative to the main connection point, and FindClosestEdgeIndex relies on that same frame.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System;
using System.Windows.Media.Media3D;

namespace PrideZa.OpenModelLink
{
    using System;
    using System.Collections.Generic;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.Data;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.MPRL;
    using SyneLin.OpenModel;
    using SyneLin.GeometricItems;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;

    internal partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Adds one cut-beam command built from cutBeamByBeam. Method, PlaneOnCuttingObject,
        /// CutPart and WeldType are copied by enum name through Enum.Parse, so a name that the
        /// target enum lacks throws ArgumentException. cuttingObjectPath goes through string.Format
        /// with no arguments, so any braces in it must be balanced or Format throws.
        /// </summary>
        private void CreateCutMemberOperation(
            ConnData connectionData, 
            IConnectionEditorContextProvider contextProvider, 
            int cutCounter, 
            SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeam, 
            string cuttingObjectPath, 
            string cutByName,
            string modifiedObjectPath
        )
        {
            //create cut operation 
            var cutBeamData = new SyneLin.Connections.Data.CutBeamData
            {
                ExtendToPlane = true,
                CuttingObjectPath
                    = string.Format(cuttingObjectPath),
                ModifiedObjectPath = modifiedObjectPath,
                Method =
                    (SyneLin.Connections.Data.CutMethod) Enum.Parse(typeof(SyneLin.Connections.Data.CutMethod),
                        cutBeamByBeam.Method.ToString()),

                PlaneOnCuttingObject =
                    (SyneLin.Connections.Data.DistanceComparison) Enum.Parse(
                        typeof(SyneLin.Connections.Data.DistanceComparison),
                        cutBeamByBeam.PlaneOnCuttingObject.ToString()),
                Offset = cutBeamByBeam.Offset,
                Imported = true,
                CutPartOnMem1 =
                    (SyneLin.Connections.Data.CutPart) Enum.Parse(typeof(SyneLin.Connections.Data.CutPart),
                        cutBeamByBeam.CutPart.ToString())
            };

            // Only Beam and RefBeam are mapped by value; every other source orientation falls back
            // to Beam.
            switch (cutBeamByBeam.Orientation)
            {
                case SyneLin.OpenModel.Connection.CutOrientation.Beam:
                    cutBeamData.Orientation = SyneLin.Connections.Data.CutOrientation.Beam;
                    break;
                case SyneLin.OpenModel.Connection.CutOrientation.RefBeam:
                    cutBeamData.Orientation = SyneLin.Connections.Data.CutOrientation.RefBeam;
                    break;
                default:
                    cutBeamData.Orientation = SyneLin.Connections.Data.CutOrientation.Beam;
                    break;
            }

            // Without a weld, both the main weld and the flange weld are set to NONE, and their
            // sizes are left unchanged. With a weld, both get the same parsed type and the same
            // WeldThickness.
            if (!cutBeamByBeam.IsWeld)
            {
                cutBeamData.IsWeld = false;
                cutBeamData.Weld.WeldType = SyneLin.Connections.Data.WeldTypeCode.NONE;
                cutBeamData.FlangesWeld.WeldType= SyneLin.Connections.Data.WeldTypeCode.NONE;
            }
            else
            {
                cutBeamData.IsWeld = true;
                cutBeamData.Weld.WeldType =
                    (SyneLin.Connections.Data.WeldTypeCode) Enum.Parse(typeof(SyneLin.Connections.Data.WeldTypeCode),
                        cutBeamByBeam.WeldType.ToString());
                cutBeamData.FlangesWeld.WeldType =
                    (SyneLin.Connections.Data.WeldTypeCode) Enum.Parse(typeof(SyneLin.Connections.Data.WeldTypeCode),
                        cutBeamByBeam.WeldType.ToString());
                cutBeamData.Weld.Size = cutBeamByBeam.WeldThickness;
                cutBeamData.FlangesWeld.Size = cutBeamByBeam.WeldThickness;
            }

            // The library command converts the filled CutBeamData into its own item data, starting
            // from its default library data.
            var cutBeamLibCmd = new CutBeamLibCmd(contextProvider);
            var itemData = cutBeamLibCmd.GetDefaultLibData();
            cutBeamLibCmd.FromCM(itemData, cutBeamData);

            // Id and the dictionary key are both the current OperationId, so the command can later
            // be found by its id.
            var cmd = OpCommandData.Default;
            cmd.Data = itemData;
            cmd.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
            cmd.Id = OperationId;
            cmd.Imported = true;
            cmd.Name = "Cut Beam by " + cutByName + " " + cutCounter;

            // The key is the current OperationId. Increasing the counter below gives the next
            // command a new key.
            connectionData.OpCommands.Add(OperationId, cmd);
            ideaLogger.LogDebug("Added " + cmd.Name);

            // OperationId is a field shared by every Create method in this class, so this
            // increment moves numbering on for every command added after this one.
            OperationId++;
        }


        /// <summary>
        /// Adds one cut-plate command, mapped the same way as CreateCutMemberOperation but through
        /// CutPlateData2 and CutPlateCmd2. Orientation, PlaneOnCuttingObject and CutPart are not
        /// copied. The weld starts as NONE and is replaced only when IsWeld is true.
        /// </summary>
        private void CreateCutPlateOperation(
            ConnData connectionData, 
            IConnectionEditorContextProvider contextProvider, 
            int cutCounter, 
            SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeam, 
            string cuttingObjectPath, 
            string cutByName, 
            string modifiedObjectPath
        )
        {
            //create CutPlateCmd command

            var cutPlateData = new SyneLin.Connections.Data.CutPlateData2
            {
                ModifiedObject = modifiedObjectPath,
                Name = "Cut Plate by " + cutByName + " " + cutCounter,
                CutMethod =
                    (SyneLin.Connections.Data.CutMethod) Enum.Parse(typeof(SyneLin.Connections.Data.CutMethod),
                        cutBeamByBeam.Method.ToString()),
                Offset = cutBeamByBeam.Offset,
                Imported = true,
                Weld = new SyneLin.Connections.Data.WeldData
                {
                    WeldType = SyneLin.Connections.Data.WeldTypeCode.NONE
                }
            };
            if (cutBeamByBeam.CuttingObject.TypeName == "PlateData" && cutByName == "Plate")
            {
                cutPlateData.CuttingObject = cuttingObjectPath;
            }
            else
            {
                cutPlateData.CuttingObject = cuttingObjectPath;
            }

            // Weld type and size are copied only when the source has a weld. Otherwise the NONE
            // weld set in the initializer stays.
            if (cutBeamByBeam.IsWeld)
            {
                cutPlateData.Weld.WeldType =
                    (SyneLin.Connections.Data.WeldTypeCode) Enum.Parse(typeof(SyneLin.Connections.Data.WeldTypeCode),
                        cutBeamByBeam.WeldType.ToString());
                cutPlateData.Weld.Size = cutBeamByBeam.WeldThickness;
            }

            var cutPlateCmd = new CutPlateCmd2(contextProvider);
            var itemData = cutPlateCmd.GetDefaultLibData();
            cutPlateCmd.FromCM(itemData, cutPlateData);

            var cmd = OpCommandData.Default;
            cmd.Data = itemData;
            cmd.CommandId = ConnectionCmdTypes.CutPlateCommand2Guid;
            cmd.Id = OperationId;
            cmd.Imported = true;
            cmd.Name = "Cut Plate by " + cutByName + " " + cutCounter;

            // The same key rule as in the cut-beam command applies. The command name repeats the
            // Name already stored in cutPlateData.
            connectionData.OpCommands.Add(OperationId, cmd);
            ideaLogger.LogDebug("Added " + cmd.Name);

            OperationId++;
        }

        /// <summary>
        /// Add plates and folding
        /// </summary>
        /// <param name="conDescriptor"></param>
        /// <param name="connectionData"></param>
        /// <param name="mprl"></param>
        /// <param name="contextProvider"></param>
        private void AddFoldedPlates(
            ConnectionDescriptor conDescriptor, 
            ConnData connectionData, 
            IMprlManager mprl, 
            IConnectionEditorContextProvider contextProvider = null)
        {
            // opCounter starts at the current OperationId and numbers the folded plates' own
            // plates. CreateBentInArctOfBentPlate receives it by ref and increases it for every
            // strip plate, so later plates are numbered after the strips.
            var opCounter = OperationId;
            foreach (var foldedPlateDescriptor in conDescriptor.FoldedPlates)
            {

                // The dictionary is rebuilt for each folded plate and maps a plate Id to the
                // opCounter value it was added with. The bends use that value as the OperationId
                // of their folding relations. If a plate Id appears twice, Dictionary.Add throws.
                var dictFoldedPlatePlateID = new Dictionary<int,int>();
                //add plates for folded plates
                foreach (var plateDescriptor in foldedPlateDescriptor.Plates)
                {
                    // The current opCounter is passed to AddPlate and stored in the dictionary for
                    // this plate.
                    AddPlate(plateDescriptor, opCounter, conDescriptor, connectionData, mprl, contextProvider);
                    dictFoldedPlatePlateID.Add(plateDescriptor.Plate.Id, opCounter);
                    opCounter++;
                }


                //add foldings for folded plates
                foreach (var bend in foldedPlateDescriptor.FoldedPlate.Bends)
                {

                    #region foldings
                    //Uzel
                    System.Windows.Media.Media3D.Point3D uzelMedia = CI.Geometry3D.GeomOperation.ToMediaPoint(conDescriptor.MainConnectionPoint);
                    //body ležící na hranách plechu
                    System.Windows.Media.Media3D.Point3D point1media = new System.Windows.Media.Media3D.Point3D(bend.Point1OfSideBoundary1.X, bend.Point1OfSideBoundary1.Y, bend.Point1OfSideBoundary1.Z);
                    System.Windows.Media.Media3D.Point3D point2media = new System.Windows.Media.Media3D.Point3D(bend.Point2OfSideBoundary1.X, bend.Point2OfSideBoundary1.Y, bend.Point2OfSideBoundary1.Z);
                    System.Windows.Media.Media3D.Point3D point3media = new System.Windows.Media.Media3D.Point3D(bend.Point1OfSideBoundary2.X, bend.Point1OfSideBoundary2.Y, bend.Point1OfSideBoundary2.Z);
                    // point1 and point2 lie on side boundary 1 and give the bend edge direction.
                    // point3 lies on side boundary 2 and is used for the bend chord.
                    System.Windows.Media.Media3D.Vector3D Normal = new System.Windows.Media.Media3D.Vector3D(bend.EndFaceNormal1.X, bend.EndFaceNormal1.Y, bend.EndFaceNormal1.Z);

                    //vector od uzlu k bodu
                    System.Windows.Media.Media3D.Vector3D UzelPoint1 = point1media - uzelMedia;
                    //směr hrany plechu - přímka - může mít jinou velikost než 1 => normalizace
                    System.Windows.Media.Media3D.Vector3D Hrana = point2media - point1media;
                    // Hrana must have unit length because it becomes an axis of the local matrix.
                    // It is scaled back up later, when strips are extruded along the edge.
                    Hrana.Normalize();
                    CI.Geometry3D.Vector3D hranaLORDEREL = CI.Geometry3D.GeomOperation.ToIndoVector3D(Hrana);
                    CI.Geometry3D.Vector3D NormalLORDEREL = CI.Geometry3D.GeomOperation.ToIndoVector3D(Normal);
                    //cross-product hrany a normály boundary-1
                    CI.Geometry3D.Vector3D KolmicEnd = hranaLORDEREL * NormalLORDEREL;

                    //vytvoření lokálního souřadného systému
                    CI.Geometry3D.Matrix44 matrix = new CI.Geometry3D.Matrix44((System.Windows.Media.Media3D.Point3D)UzelPoint1, NormalLORDEREL, KolmicEnd, hranaLORDEREL);
                    //přepočet všech relevantních bodů do lokalu
                    System.Windows.Media.Media3D.Point3D bod = (System.Windows.Media.Media3D.Point3D)(point1media - uzelMedia);
                    // The matrix origin is point1 relative to the node, so point1 maps to about
                    // (0,0,0). Its axes are end-face normal X, KolmicEnd Y and edge Z, so the bend
                    // cross-section lies in local XY.
                    bod = matrix.TransformToLCS(bod);

                    System.Windows.Media.Media3D.Point3D bodb = (System.Windows.Media.Media3D.Point3D)(point3media - uzelMedia);
                    // point3 in local coordinates. Dropping Z below projects both points onto the
                    // cross-section plane.
                    bodb = matrix.TransformToLCS(bodb);


                    // radius is checked for nothing here. If the chord below is longer than 2 ×
                    // radius, Math.Sqrt gets a negative value and returns NaN.
                    double radius = bend.Radius;

                    //vypočet bodu pro 2 vyřezy - rádius bohužel nestačí (počítá i z druhé strany plechu => nutno počítat pomocí bendline a hlouky)
                    //vektor od středu k prvnímu bodu
                    var bod1 = new System.Windows.Point(bod.X, bod.Y);
                    // bod1 and bodb1 are the 2D ends of the bend chord in the cross-section plane.
                    var bodb1 = new System.Windows.Point(bodb.X, bodb.Y);

                    //vzdálenost středu od bendline (-tloušťka) = výška trojůhelníka, jehož druhá strana je rádius
                    double distanceFromStred = (bodb1 - bod1).Length / 2;
                    //triviální vypočet strany (c) trojůhleníka podle pythagorovi věty se stranami a,b = rádius
                    double sizeC = Math.Sqrt(radius * radius - distanceFromStred * distanceFromStred);
                    //vektor kolmočy od bendline (ve dvou směrech = normalizace + roznásobení)
                    System.Windows.Vector perpend = CI.Math.Vectors.Perpendicular(bodb1 - bod1);
                    // The perpendicular is normalized before scaling, so its length becomes
                    // exactly the offset radius − sizeC.
                    perpend.Normalize();

                    // radius − sqrt(radius² − (chord/2)²) is the height of the arc above the chord
                    // midpoint. For example, radius 10 and a chord of 12 give sizeC = sqrt(100 −
                    // 36) = 8, so the offset is 2. point1R and point2R are the two candidates, one
                    // on each side of the chord.
                    perpend *= (radius - sizeC);
                    //bod + polovina přímky bendline + vypočitaný kolmý vektor
                    System.Windows.Point point1R = bod1 + (bodb1 - bod1) / 2 + perpend;
                    //bod + polovina přímky bendline - vypočitaný kolmý vektor
                    System.Windows.Point point2R = bod1 + (bodb1 - bod1) / 2 - perpend;

                    #endregion

                    #region projection new plates edges in original plate

                    //vyhledá plech relevantní k foldingu
                    PlateDescriptor projPlate1 = foldedPlateDescriptor.Plates.Find(plateDescriptor => plateDescriptor.Plate.Id == bend.Plate1Id);
                    // List.Find returns null when no plate has the bend's plate Id, and the reads
                    // of .Plate below then throw NullReferenceException.
                    PlateDescriptor projPlate2 = foldedPlateDescriptor.Plates.Find(plateDescriptor => plateDescriptor.Plate.Id == bend.Plate2Id);

                    //originální plech 1
                    System.Windows.Media.Media3D.Point3D origin1 = new System.Windows.Media.Media3D.Point3D(projPlate1.Plate.Origin.X, projPlate1.Plate.Origin.Y, projPlate1.Plate.Origin.Z);
                    System.Windows.Media.Media3D.Vector3D axisZ1 = new System.Windows.Media.Media3D.Vector3D(projPlate1.Plate.AxisZ.X, projPlate1.Plate.AxisZ.Y, projPlate1.Plate.AxisZ.Z);
                    // The normal line of plate 1 runs through its origin along AxisZ. It is
                    // intersected with both in-plane axis lines of plate 2 to find where the
                    // plates meet.
                    CI.Geometry3D.StraightLine straight1 = new CI.Geometry3D.StraightLine(ref origin1, ref axisZ1);

                    //originální plech 2
                    System.Windows.Media.Media3D.Point3D origin2 = new System.Windows.Media.Media3D.Point3D(projPlate2.Plate.Origin.X, projPlate2.Plate.Origin.Y, projPlate2.Plate.Origin.Z);
                    System.Windows.Media.Media3D.Vector3D axisX2 = new System.Windows.Media.Media3D.Vector3D(projPlate2.Plate.AxisX.X, projPlate2.Plate.AxisX.Y, projPlate2.Plate.AxisX.Z);
                    System.Windows.Media.Media3D.Vector3D axisY2 = new System.Windows.Media.Media3D.Vector3D(projPlate2.Plate.AxisY.X, projPlate2.Plate.AxisY.Y, projPlate2.Plate.AxisY.Z);
                    CI.Geometry3D.StraightLine straight2X = new CI.Geometry3D.StraightLine(ref origin2, ref axisX2);
                    CI.Geometry3D.StraightLine straight2Y = new CI.Geometry3D.StraightLine(ref origin2, ref axisY2);

                    //intersections ze dvou dat (closest center of edge)
                    System.Windows.Media.Media3D.Point3D bodI1A = CI.Geometry3D.Plane3DExtensions.GetIntersection(ref straight1, ref straight2X);
                    // NaN coordinates are taken to mean that no intersection was found.
                    System.Windows.Media.Media3D.Point3D bodI1B = CI.Geometry3D.Plane3DExtensions.GetIntersection(ref straight1, ref straight2Y);
                    //tyto by se měly rovnat, ale pro jistotu berem středník, pokud je to rovnoběžný, lze vzít jeden z těch dvou
                    System.Windows.Media.Media3D.Point3D bodI;
                    // If only one intersection is valid, that one is used. If both are valid,
                    // their midpoint is used. If neither is valid, the origin (0,0,0) is used.
                    // Only the X of A and the Y of B are tested.
                    if (!double.IsNaN(bodI1A.X) && double.IsNaN(bodI1B.Y))
                        bodI = bodI1A;
                    else if (double.IsNaN(bodI1A.X) && !double.IsNaN(bodI1B.Y))
                        bodI = bodI1B;
                    else if (!double.IsNaN(bodI1A.X) && !double.IsNaN(bodI1B.Y))
                        bodI = CI.Geometry3D.GeomOperation.GetMidPoint(ref bodI1A, ref bodI1B);
                    else bodI = new System.Windows.Media.Media3D.Point3D(0, 0, 0);
                    //relace do local souřadnicího systému potřeb indexu hran plate1
                    System.Windows.Media.Media3D.Point3D bodILCS = (System.Windows.Media.Media3D.Point3D)(bodI - uzelMedia);
                    // The meeting point is moved into the same node-relative bend frame as the
                    // chord, so it can be compared with point1R and point2R in 2D.
                    bodILCS = matrix.TransformToLCS(bodILCS);

                    //porovnání center of bendline s přesnými body
                    System.Windows.Point centerI = new System.Windows.Point(bodILCS.X, bodILCS.Y);
                    // Of the two arc candidates, the one nearer the plates' meeting point is
                    // chosen. On a tie point1R is kept, because the swap below needs a strictly
                    // greater distance.
                    double bendlineCenter = CI.Extension.Distance(centerI, point1R);
                    double bendlineCenter2 = CI.Extension.Distance(centerI, point2R);
                    System.Windows.Point centerPointFin = point1R;
                     
                    //porovnání výše vypočitaného středu s blízce navázaným středem bendlinu
                    if (bendlineCenter > bendlineCenter2)
                        centerPointFin = point2R;

                    #endregion

                    //Polyline2D pro conversion na 2d listy bodů
                    CircularArcSegment2D segment2D = new CircularArcSegment2D(
                        bodb1, //end point 
                        centerPointFin //centrový bod
                        );
                    
                    // The arc polyline starts at bod1 and has one arc segment ending at bodb1,
                    // passing the chosen candidate point.
                    var newArc = new CI.Geometry2D.PolyLine2D(1) { StartPoint = bod1 };
                    newArc.Segments.Add(segment2D);

                    var newArcDecomp = new PolyLine2DDiscretizator();
                    // Angle is the discretizator's setting for how finely the arc is split. Fewer
                    // vertices give fewer, wider strip plates.
                    newArcDecomp.Angle = 20;
                    IPolygon2D newArcPolygon = new Polygon2D();
                    // The vertices of the discretized arc are written into newArcPolygon, which is
                    // passed by ref.
                    newArcDecomp.Discretize(newArc, ref newArcPolygon, null);

                    //ujištění, zda to není jen čára
                    if (newArcPolygon.Count > 2)
                    {
                        //vložení relevantních hodnot pro folding na plech z pole
                        PlateDescriptor descriptorPattern = foldedPlateDescriptor.Plates[0];
                        // Thickness comes from the first plate of the folded plate, and Plates[0]
                        // throws if the list is empty. The lookup by Plate1Id throws
                        // KeyNotFoundException if that plate was not added above. EdgeInx 4 is a
                        // placeholder: with Count > 2 the loop below always runs i == 1 and
                        // overwrites it.
                        var newFolding =
                            new RelationWeldFoldedPlate
                            {
                                EdgeInx = 4,
                                OperationId = dictFoldedPlatePlateID[bend.Plate1Id],
                                Thickness = descriptorPattern.Plate.Thickness
                            };
                        // The relation is added before its edge index is known. The loop then
                        // changes the same object through the newFolding reference.
                        RelationWeldFoldedPlates.Add(newFolding);


                        //vložení plechu pomocí discretized bodů z poly-line
                        System.Windows.Media.Media3D.Vector3D vector4 =
                            new System.Windows.Media.Media3D.Vector3D(point1media.X - point2media.X, point1media.Y - point2media.Y,
                                point1media.Z - point2media.Z);
                        // offsetLenght is the full length of the bend edge on side boundary 1.
                        double offsetLenght = vector4.Length;

                        Hrana.Negate();
                        // After Negate, Hrana points from point2 to point1, so vectorXfin equals
                        // point1 − point2. Subtracting it moves a point by point2 − point1, along
                        // the full bend edge.
                        System.Windows.Media.Media3D.Vector3D vectorXfin = Hrana * offsetLenght;

                        List<System.Windows.Media.Media3D.Point3D> plate = new List<System.Windows.Media.Media3D.Point3D>();
                        // Each pair of consecutive arc vertices becomes one strip. For example, 4
                        // vertices give 3 strips.
                        for (int i = 1; i < newArcPolygon.Count; i++)
                        {
                            System.Windows.Media.Media3D.Point3D point1ToCreat =
                                new System.Windows.Media.Media3D.Point3D(newArcPolygon[i - 1].X, newArcPolygon[i - 1].Y,
                                    0);
                            System.Windows.Media.Media3D.Point3D point2ToCreat = new System.Windows.Media.Media3D.Point3D(newArcPolygon[i].X, newArcPolygon[i].Y, 0);
                            // TransformToGCS undoes a transform whose input was node-relative, so
                            // these points stay relative to the main connection point and are not
                            // absolute.
                            System.Windows.Media.Media3D.Point3D point1GCS = matrix.TransformToGCS(point1ToCreat);
                            System.Windows.Media.Media3D.Point3D point2GCS = matrix.TransformToGCS(point2ToCreat);

                            System.Windows.Media.Media3D.Point3D point1New = point1GCS - vectorXfin;
                            System.Windows.Media.Media3D.Point3D point2New = point2GCS - vectorXfin;
                            // The quad order is near vertex, shifted near vertex, shifted far
                            // vertex, far vertex, so sides 0→1 and 2→3 run along the bend edge.
                            plate = new List<System.Windows.Media.Media3D.Point3D> { point1GCS, point1New, point2New, point2GCS };

                            // Creates the strip plate and increases opCounter through ref.
                            CreateBentInArctOfBentPlate(conDescriptor, connectionData, ref opCounter, foldedPlateDescriptor, plate,
                                mprl, contextProvider);
                            if (i == 1)
                            {
                                // The first strip's side plate[0]–plate[1] is matched to the
                                // nearest outline edge of plate 1. FindClosestEdgeIndex returns
                                // the segment index + 1, and subtracting 1 gives back that segment
                                // index.
                                newFolding.EdgeInx = FindClosestEdgeIndex(projPlate1, uzelMedia, plate[0], plate[1]);
                                if (newFolding.EdgeInx > 0)
                                    newFolding.EdgeInx -= 1;
                            }
                        }

                        //sestavení zbylé informace pro daný vyřez, zjišťění indexu hrany plechu (toho výříznutého) pro folding
                        RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate()
                        {
                            //back 1 trochu
                            EdgeInx = FindClosestEdgeIndex(projPlate2, uzelMedia, plate[2], plate[3]) - 1,
                            OperationId = dictFoldedPlatePlateID[bend.Plate2Id],
                            Thickness = descriptorPattern.Plate.Thickness,
                        });
                    }
                }


            }//konec cyklu pro více folderplehů
        }

        /// <summary>
        /// Finds the outline edge of relPlate nearest to the side PointA–PointB. Both points must
        /// be relative to MainConnectionPoint, because the plate origin is shifted by that point
        /// too. The result is the segment-list index of the best edge plus one.
        /// </summary>
        private static int FindClosestEdgeIndex(
            PlateDescriptor relPlate,
            System.Windows.Media.Media3D.Point3D MainConnectionPoint,
            System.Windows.Media.Media3D.Point3D PointA,
            System.Windows.Media.Media3D.Point3D PointB)
        {
            // The plate's local frame uses the node-relative origin and the plate's X, Y and Z
            // axes, so the transformed points can be compared with the plate's 2D outline.
            CI.Geometry3D.Matrix44 matrix = new CI.Geometry3D.Matrix44(CI.Geometry3D.GeomOperation.ToMediaPoint(
                new CI.Geometry3D.Point3D(relPlate.Plate.Origin.X, relPlate.Plate.Origin.Y, relPlate.Plate.Origin.Z) - new CI.Geometry3D.Vector3D(CI.Geometry3D.GeomOperation.ToIndoPoint3D(MainConnectionPoint))), 
                    new CI.Geometry3D.Vector3D(relPlate.Plate.AxisX.X, relPlate.Plate.AxisX.Y, relPlate.Plate.AxisX.Z),
                    new CI.Geometry3D.Vector3D(relPlate.Plate.AxisY.X, relPlate.Plate.AxisY.Y, relPlate.Plate.AxisY.Z),
                    new CI.Geometry3D.Vector3D(relPlate.Plate.AxisZ.X, relPlate.Plate.AxisZ.Y, relPlate.Plate.AxisZ.Z)
                    );
            // Only X and Y of the local points are used below. Their Z, the offset from the plate
            // plane, is ignored.
            var newP1 = matrix.TransformToLCS(PointA);
            var newP2 = matrix.TransformToLCS(PointB);

            // Geometry is preferred when it has an outline with segments. Otherwise the outline is
            // parsed from the Region string.
            var region = (relPlate.Plate.Geometry != null && relPlate.Plate.Geometry.Outline.Segments.Count > 0) ? 
                Region2DIOMToRegion(relPlate.Plate.Geometry) : PolylineHelper.RegionFromString(relPlate.Plate.Region);

            // ind starts at 1, so if the outline has only one segment the loop does not run and
            // the result is 2.
            int ind = 1;
            var minDist = double.MaxValue;

            // Each segment's Parameters[0] and Parameters[1] are read as its end point. Segment 0
            // gives the outline start.
            var pX = new System.Windows.Point(region.Outline.Segments[0].Parameters[0], region.Outline.Segments[0].Parameters[1]);

            // Segment i is the edge from the previous end point to its own end point, measured as
            // an unbounded line through pX with direction line.
            for(int i = 1; i < region.Outline.Segments.Count; i++)
            {
                var pYl = new System.Windows.Point(region.Outline.Segments[i].Parameters[0], region.Outline.Segments[i].Parameters[1]);
                var line = pYl - pX;
                var pA = new System.Windows.Point(newP1.X, newP1.Y);
                var pB = new System.Windows.Point(newP2.X, newP2.Y);
                var distA = CI.Geometry2D.GeomTools2D.LineToPointDistance(ref pX, ref line, ref pA);
                var distB = CI.Geometry2D.GeomTools2D.LineToPointDistance(ref pX, ref line, ref pB);
                // The edge with the smallest summed distance of both points wins, and on ties the
                // earlier one stays. For example, if segment 2's sum is 0.1 and the others' sums
                // are larger, ind is 2 and the method returns 3.
                if (minDist > (distA + distB))
                {
                    ind = i;
                    minDist = (distA + distB);
                }
                pX = pYl;
            }

            // Returned one above the segment index. Callers subtract 1 to get the segment index
            // back.
            return ind + 1;
        }

        /// <summary>
        /// Adds one custom-shaped general plate from four coplanar points given in quad order. It
        /// records that plate's two sides along the bend as folding relations. The command Id is
        /// taken from OperationId, while partId, passed by ref, appears only in the name. Both are
        /// increased at the end.
        /// </summary>
        private void CreateBentInArctOfBentPlate(
            ConnectionDescriptor conDescriptor, 
            ConnData connectionData, 
            ref int partId, 
            FoldedPlateDescriptor foldedPlate,
            List<System.Windows.Media.Media3D.Point3D> points, 
            IMprlManager mprl, 
            IConnectionEditorContextProvider contextProvider)
        {

            //body ležící na hraně plechu
            System.Windows.Media.Media3D.Point3D startPointMedia = points[0];
            //směr hrany plechu - přímka - může mít jinou velikost než 1 => normalizace
            System.Windows.Media.Media3D.Vector3D hrana = points[1] - points[0];
            // hrana is the unit direction of side 0→1, which becomes the plate's local Y axis.
            hrana.Normalize();

            CI.Geometry3D.Vector3D hranaLORDEREL = CI.Geometry3D.GeomOperation.ToIndoVector3D(hrana);
            //kolmice hranu, která při posunu po hraně a vynásobení udává i délku foldingu (z původního plechu do ostatním)
            System.Windows.Media.Media3D.Vector3D a1 = points[1] - points[0];
            System.Windows.Media.Media3D.Vector3D a2 = points[2] - points[1];
            System.Windows.Media.Media3D.Vector3D Kolmice;
            // The plate normal is the cross product of sides 0→1 and 1→2. If points 0, 1 and 2 are
            // collinear the product has zero length, and side 1→2 is used instead.
            Kolmice = System.Windows.Media.Media3D.Vector3D.CrossProduct(a1, a2);
            if (Kolmice.Length == 0)
                Kolmice = a2;//když někdo pošle u prvních dvou kolineární body    
            // Local X is normal × edge, so X, Y and Z form the frame that the 12-value AxisLCS
            // array lists after the origin.
            Kolmice.Normalize();

            //Normal
            CI.Geometry3D.Vector3D NormalLORDEREL = CI.Geometry3D.GeomOperation.ToIndoVector3D(Kolmice);
            //cross-product mezi normalou a hranou
            CI.Geometry3D.Vector3D AxisXIOM = NormalLORDEREL * hranaLORDEREL;
            //vytvoření souřadního systému
            CI.Geometry3D.Matrix44 matrix = new CI.Geometry3D.Matrix44(startPointMedia, AxisXIOM, hranaLORDEREL, NormalLORDEREL);

            //pole doubles se souřadným systémem plechu
            List<double> AxisLCS =
                new List<double>(new double[12]
                { 
                    startPointMedia.X, startPointMedia.Y, startPointMedia.Z, 
                    AxisXIOM.DirectionX, AxisXIOM.DirectionY, AxisXIOM.DirectionZ, 
                    hranaLORDEREL.DirectionX, hranaLORDEREL.DirectionY, hranaLORDEREL.DirectionZ, 
                    NormalLORDEREL.DirectionX, NormalLORDEREL.DirectionY, NormalLORDEREL.DirectionZ
                });
            //vytvoření nového plechu ze čtyř bodů
            Region region = new Region();
            // The outline is built in local coordinates with points[0] as origin. Because Z is the
            // normal, dropping Z leaves the quad's true 2D shape.
            Polyline polyline = region.Outline;
            var poin3d = points[0];
            poin3d = matrix.TransformToLCS(poin3d);
            polyline.Segments.Add(Segment.StartPoint(poin3d.X, poin3d.Y));
            for (int j = 1; j < points.Count; j++)
            {
                //aby nemrzly pravoúhly úhly je nutno převést souřadnice do lokalu
                var point3d = points[j];
                point3d = matrix.TransformToLCS(point3d);
                polyline.Segments.Add(Segment.LineSegment(point3d.X, point3d.Y));
            }
            //uzavření čtyř bodů
            polyline.Segments.Add(Segment.LineSegment(poin3d.X, poin3d.Y));

            //Vložení nového plechu

            var plateDescriptor = foldedPlate.Plates[0];

            //hledání materialu
            var subCmMat = MatProvider.GetSteelMaterial((SyneLin.OpenModel.Material.Material)plateDescriptor.Material,
                mprl, SyneLin.WsLibCssService.MaterialType.Steel);

            // The material is taken from the first plate of the folded plate, so every strip
            // shares that plate's material and thickness.
            var subCmPlate = new GeneralPlateLibCmd(contextProvider, 0);

            //tvorba plechu
            var plateData = new SyneLin.Connections.Data.GeneralPlateData
            {
                CustomGeometry = region,
                PlateMaterialName = "#" + subCmMat.IdeaId,
                Shape = SyneLin.Connections.Data.PlateShapeCode.CUSTOM,
                Thickness = plateDescriptor.Plate.Thickness,
                LocRelatedTo = SyneLin.Connections.Data.PlateRelatedTo.CoordSys,
                CoordSystem = AxisLCS,
                Imported = true
            };

            // As with the cuts, the plate data is converted into the library command's item data,
            // starting from its defaults.
            var itemData = subCmPlate.GetDefaultLibData();
            subCmPlate.FromCM(itemData, plateData);

            var cmdGen = OpCommandData.Default;
            cmdGen.Data = itemData;
            cmdGen.CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid;
            // The command Id, the dictionary key and both relations below all use the same current
            // OperationId, so the relations point at this plate.
            cmdGen.Id = OperationId;
            cmdGen.Imported = true;
            cmdGen.Name = string.Format("{0} {1}", SyneLin.Connections.Properties.Resources.Plate, partId);

            ideaLogger.LogDebug("Added " + cmdGen.Name);

            // Segments 1 and 3 are the sides 0→1 and 2→3, which lie at consecutive arc vertices.
            // Neighbouring strips and the two original plates meet there.
            connectionData.OpCommands.Add(OperationId, cmdGen);

            //folding - ID plechu, na který se to má navázat, a index hrany tohoto plechu
            RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate()
            { EdgeInx = 1, OperationId = OperationId, Thickness = plateDescriptor.Plate.Thickness });
            RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate()
            { EdgeInx = 3, OperationId = OperationId, Thickness = plateDescriptor.Plate.Thickness });


            // Both counters move on: OperationId for the next command, and the caller's partId for
            // the next strip.
            OperationId++;
            partId++;
        }
    }
}
