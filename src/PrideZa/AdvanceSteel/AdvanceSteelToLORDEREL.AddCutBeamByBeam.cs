/*
 * Turns Advance Steel notch features cut by one beam into cut-beam-by-beam records in the last
 * connection of an OpenModel. For each multi-contour notch it looks for a descriptor plate that
 * matches the notch outline, and has that plate cut with a weld. If the notch cuts beams of a user
 * auto construction object, those beams are cut instead. If neither case applies, a gusset plate
 * is built from the notch outline, moved along its normal and cut without a weld. BeamNotchEx
 * features also become gusset plates, placed using the contour's coordinate system. The code
 * relies on the connection descriptor's beams and plates and on the mapped BeamData and PlateData
 * already in the last connection.
 */
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using System;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADLink.Database;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Plugin;
using PrideZa.Plugin.Utilities;
using PrideZa.Plugin.Utilities.Mapping;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        /// <summary>
        /// Adds the cuts made by the beam with the given id for its contour notches and notches with added plates.
        /// </summary>
        public void AddCutBeamByBeam(List<FeatureObject> beamMultiContourNotchs, long beamASId, OpenModel openModel)
        {
            // Filled as out values from the contour coordinate system, and only in the BeamNotchEx
            // branch.
            Point3d point;
            Vector3d dirX, dirY, dirZ;
            // The descriptor beam whose Id equals beamASId; it stays null when no descriptor beam
            // matches.
            Beam cutterBeam = null;

            List<string> csList = GetASCsTypesNames();
            foreach (var b in connectionDescriptor.Beams)
            {
                if (b.Id == beamASId)
                {
                    cutterBeam = b;
                    break;
                }
            }

            // The OpenModel counterpart of the cutting beam, matched by OriginalModelId against
            // the Advance Steel id as a string. Every cut created below references it as
            // CuttingObject, so without it there is nothing to do.
            BeamData beamData = null;
            // Only the last connection is searched, so the beam must already be in the connection
            // currently being exported.
            foreach (BeamData beam1 in openModel.Connections[openModel.Connections.Count - 1].Beams)
            {
                if (beam1.OriginalModelId == beamASId.ToString())
                {
                    beamData = beam1;
                    break;
                }
            }

            if (beamData == null)
                return;

            foreach (var feature in beamMultiContourNotchs)
            {
                if (feature is BeamMultiContourNotch multiNotch)
                {
                    // The notch outline in world coordinates, compared against each plate outline.
                    Polyline3d pl3d = multiNotch.GetPolylineWorld();
                    // An empty name means that no descriptor plate matched this notch.
                    string name = "";

                    foreach (var plate in connectionDescriptor.Plates)
                    {
                        var plateplco = new Polyline3d();
                        plate.GetPolyline(0, out plateplco);
                        // First test: the plate outline lies within PolylineTolerance of the notch
                        // outline. The first plate that passes it ends the search.
                        if (PolylineUtilities.IsPolylineCloseToArc(pl3d, plateplco, PolylineTolerance))
                        {
                            var plateId = plate.Id;
                            // Built as the plate Id followed by its Handle, the same form that is
                            // compared with PlateData.OriginalModelId below.
                            name = plateId.ToString() + plate.Handle;
                            break;
                        }

                        // Second test: the plate lies inside the notch and its thickness equals
                        // the notch depth. There is no break here, so a later plate that passes
                        // either test replaces the name.
                        bool isInPolyline = PolylineUtilities.IsPolylineInPolyline(plateplco, pl3d);
                        if (plate.Thickness.IsEqual(multiNotch.Depth) & isInPolyline)
                        {
                            var plateId = plate.Id;
                            name = plateId.ToString() + plate.Handle;
                        }
                    }

                    bool isPlateCut = false;

                    // Each PlateData with a matching id gets a welded cut. If a name was found but
                    // no PlateData matches it, isPlateCut stays false and a gusset is created
                    // below.
                    if (name != "")
                    {
                        foreach (PlateData plateData in openModel.Connections[openModel.Connections.Count - 1].Plates)
                        {
                            if (plateData.OriginalModelId == name.Trim())
                            {
                                isPlateCut = true;

                                var connection = openModel.Connections[openModel.Connections.Count - 1];
                                var cut = new CutBeamByBeamData();

                                cut.ModifiedObject = new ReferenceElement(plateData);
                                cut.CuttingObject = new ReferenceElement(beamData);
                                // Plate cuts are welded with a fillet weld at zero offset.
                                cut.IsWeld = true;
                                cut.Method = CutMethod.Surface;
                                cut.Orientation = CutOrientation.Parallel;
                                cut.PlaneOnCuttingObject = DistanceComparison.Closer;
                                cut.Offset = 0;
                                cut.WeldType = WeldType.Fillet;
                                connection.CutBeamByBeams.Add(cut);
                            }
                        }
                    }
                    else if (multiNotch.CuttingBeams)
                    {
                        // This is set before the type check. A notch that cuts beams therefore
                        // never produces a gusset, even when no beam cut is added.
                        isPlateCut = true;
                        // If the cutting object is not a user auto construction object, this
                        // notch is skipped and the remaining features are still processed.
                        if (!(multiNotch.GetCuttingObject() is UserAutoConstructionObject objUAC))
                            continue;

                        // Each construction object is matched to a descriptor beam by handle, and
                        // the cutter beam itself is excluded.
                        foreach (var objId in objUAC.ConstructionObjects)
                        {
                            foreach (var member in connectionDescriptor.Beams)
                            {
                                if (string.Compare(member.Handle, objId.Handle) == 0)
                                {
                                    if (member.Id != cutterBeam.Id)
                                    {
                                        // The result sets IsWeld and is also passed to GetTag. A
                                        // cut is added only when GetTag returns false for that
                                        // beam pair.
                                        bool bolAxisIn = Polyline3dIntersectsLine(member, cutterBeam);
                                        foreach (BeamData beamTemp in openModel.Connections[openModel.Connections.Count - 1].Beams)
                                        {
                                            var beamDataId = beamTemp.OriginalModelId;
                                            if (beamDataId == member.Id.ToString() && !GetTag(beamTemp, beamData, bolAxisIn, openModel))
                                            {
                                                var connection = openModel.Connections[openModel.Connections.Count - 1];
                                                var cut = new CutBeamByBeamData();

                                                cut.ModifiedObject = new ReferenceElement(beamTemp);
                                                cut.CuttingObject = new ReferenceElement(beamData);
                                                // The beam is welded only when
                                                // Polyline3dIntersectsLine returned false.
                                                cut.IsWeld = !bolAxisIn;
                                                cut.Method = CutMethod.Surface;
                                                cut.Orientation = CutOrientation.Parallel;
                                                cut.PlaneOnCuttingObject = DistanceComparison.Closer;

                                                connection.CutBeamByBeams.Add(cut);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Fallback: no existing plate or beam took the cut, so a gusset plate is made
                    // from the notch outline.
                    if (!isPlateCut)
                    {
                        double thickness = multiNotch.GetThickness();
                        // Rounded difference between the notch plate thickness and the notch
                        // thickness, scaled by 0.001. For example, PlateThickness 20 and
                        // GetThickness 8 give 12, stored as 0.012.
                        double thicknessMeters = Math.Round(multiNotch.PlateThickness - thickness) * 0.001;

                        Plate plate = new Plate(multiNotch.GetPolylineWorld());

                        // CreatePlate may return null, and in that case no gusset and no cut are
                        // added.
                        PlateData plateData = CreatePlate(openModel, plate, true);
                        if (plateData != null)
                        {
                            plateData.Gusset = true;

                            Vector3d gussetNormal = new Vector3d(plateData.AxisZ.X, plateData.AxisZ.Y, plateData.AxisZ.Z);
                            Vector3d plateNormalMoveVector = new Vector3d(gussetNormal);
                            // Shift back along the plate normal by the notch thickness; for
                            // example, a thickness of 8 gives 0.008.
                            plateNormalMoveVector = plateNormalMoveVector * (thickness * 0.001);

                            Point3d centrPlateMoveVector = new Point3d(plateData.Origin.X, plateData.Origin.Y, plateData.Origin.Z);
                            centrPlateMoveVector = centrPlateMoveVector - plateNormalMoveVector;

                            Vector3d centrVector = new Vector3d(gussetNormal);
                            // A further shift by half the gap between the new and the current
                            // thickness. It uses plateData.Thickness before it is overwritten
                            // below, so the thickness must be assigned after this step. For
                            // example, 0.012 against 0.010 gives 0.001.
                            centrVector = centrVector * (((thicknessMeters - plateData.Thickness)) / 2);
                            centrPlateMoveVector = centrPlateMoveVector - centrVector;

                            plateData.Origin = new Point3D
                            {
                                X = centrPlateMoveVector.x,
                                Y = centrPlateMoveVector.y,
                                Z = centrPlateMoveVector.z
                            };

                            plateData.Thickness = thicknessMeters;

                            var connection = openModel.Connections[openModel.Connections.Count - 1];
                            var cut = new CutBeamByBeamData();

                            cut.ModifiedObject = new ReferenceElement(plateData);
                            cut.CuttingObject = new ReferenceElement(beamData);
                            // Gusset cuts are not welded.
                            cut.IsWeld = false;
                            cut.Method = CutMethod.Surface;
                            cut.Orientation = CutOrientation.Parallel;
                            cut.PlaneOnCuttingObject = DistanceComparison.Closer;
                            connection.CutBeamByBeams.Add(cut);
                        }
                    }
                }
                else
                {
                    if (feature is BeamNotchEx objNotchEx)
                    {
                        // A contour without polylines yields no plate; only the first polyline is
                        // used.
                        if (objNotchEx.GetContour().Polylines.Length != 0)
                        {
                            Plate plateLorderel = new Plate(objNotchEx.GetContour().Polylines[0]);
                            PlateData p = CreatePlate(openModel, plateLorderel, true);
                            if (p != null)
                            {
                                p.Gusset = true;

                                // The contour coordinate system supplies the origin and the three
                                // axes for the plate frame.
                                objNotchEx.GetContour().CS.GetCoordSystem(out point, out dirX, out dirY, out dirZ);
                                Vector3d originVector = point.GetAsVector();

                                // Only the origin is scaled by 0.001; the axis directions are
                                // passed unchanged.
                                CI.Geometry3D.Matrix44 mat = MatrixUtilities.AlignObjectToDirectionZ(
                                    new CI.Geometry3D.Point3D(originVector.x * 0.001, originVector.y * 0.001, originVector.z * 0.001),
                                    new CI.Geometry3D.Vector3D(dirX.x, dirX.y, dirX.z),
                                    new CI.Geometry3D.Vector3D(dirY.x, dirY.y, dirY.z),
                                    new CI.Geometry3D.Vector3D(dirZ.x, dirZ.y, dirZ.z));

                                // The notch position is applied on the Z axis of the matrix before
                                // its origin and axes are copied to the plate.
                                mat.SetTranslationVector(objNotchEx.GetPosition(), CI.Geometry3D.Axis.Z);

                                p.Origin = new Point3D
                                {
                                    X = mat.Origin.X,
                                    Y = mat.Origin.Y,
                                    Z = mat.Origin.Z
                                };

                                p.AxisX = new Vector3D
                                {
                                    X = mat.AxisX.DirectionX,
                                    Y = mat.AxisX.DirectionY,
                                    Z = mat.AxisX.DirectionZ
                                };

                                p.AxisY = new Vector3D
                                {
                                    X = mat.AxisY.DirectionX,
                                    Y = mat.AxisY.DirectionY,
                                    Z = mat.AxisY.DirectionZ
                                };

                                p.AxisZ = new Vector3D
                                {
                                    X = mat.AxisZ.DirectionX,
                                    Y = mat.AxisZ.DirectionY,
                                    Z = mat.AxisZ.DirectionZ
                                };

                                // Half the notch thickness along the plate Z axis; for example, a
                                // thickness of 10 gives 0.005.
                                Vector3d plateNormalMoveVector = new Vector3d(p.AxisZ.X, p.AxisZ.Y, p.AxisZ.Z);
                                plateNormalMoveVector = plateNormalMoveVector * (objNotchEx.GetThickness() * 0.001 / 2.0);

                                // Moving the origin back by that half thickness sets where the
                                // plate body sits relative to the contour frame.
                                Vector3d centrPlateMoveVector = new Vector3d(p.Origin.X, p.Origin.Y, p.Origin.Z) - plateNormalMoveVector;

                                p.Origin = new Point3D
                                {
                                    X = centrPlateMoveVector.x,
                                    Y = centrPlateMoveVector.y,
                                    Z = centrPlateMoveVector.z
                                };
                                p.Thickness = objNotchEx.GetThickness() * 0.001;

                                // This branch creates the cut list when the connection has none
                                // yet.
                                if (openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams == null)
                                {
                                    openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
                                }

                                var connection = openModel.Connections[openModel.Connections.Count - 1];
                                var cut = new CutBeamByBeamData();

                                cut.ModifiedObject = new ReferenceElement(p);
                                cut.CuttingObject = new ReferenceElement(beamData);
                                cut.IsWeld = false;
                                cut.Method = CutMethod.Surface;
                                cut.Orientation = CutOrientation.Parallel;
                                cut.PlaneOnCuttingObject = DistanceComparison.Closer;
                                connection.CutBeamByBeams.Add(cut);
                            }
                        }
                    }
                }
            }
        }
    }
}
