/*
 * Builds stiffener plates for one connected beam and appends them to the caller's
 * exStiffenerPlates list. It first works out a plate thickness and a total rotation, where a
 * parent beam adds its signed angle. It then turns two placement frames, one along the beam axis
 * and one mirrored, and may shift refOrigin. A loop then places stiffeners at bw plus multiples of
 * Spacing along exVectorOnPlateFace. It stops when a position leaves the parent geometry or passes
 * the web length. At each position the cross-section type picks a builder helper, and exRect and
 * refOrigin are ref values the caller sees changed.
 */
using CI.Common.Cloning;
using CI.Common.EC.StateAssessment;
using CI.Common.Objects.Drawing;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Controls.Design;
using SyneLin.Connections.Data;
using SyneLin.Connections.Editors;
using SyneLin.Connections.Graphics;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        internal static void AddStiffenerPlates(IScriptExecutionContext imIScriptExecutionContext, IConnectionModel imIConnectionModel, IStiffenerParam imIStiffenerParam, IConnectedBeam imIConnectedBeam, ICrossSection cssSection, ref Rect exRect,
            List<IPlate> exStiffenerPlates, ref Point3D exFirstPlateWebCenter,
            ref Vector3D exVectorOnPlateFace, IPlate imStiffenerGeometricParent, IMaterial imPlateMaterial, ref Point3D refOrigin, Plane3D imWebPlane)
        {
            // A tp within 1e-9 of zero means "not set", so the parent plate's thickness is used
            // instead. For example, tp = 0 with a 12 mm parent gives 12 mm. The result is also the
            // minimum spacing enforced below.
            double stThickness = MathTools.IsZero(imIStiffenerParam.tp, 1e-09) ? imStiffenerGeometricParent.Thickness : imIStiffenerParam.tp;
            bool internalCorners = false;
            // The distance from refOrigin to the first web centre is the limit for stiffener
            // positions when the beam is not a geometric parent. For example, (0,0,0) to (0,0.3,0)
            // gives webLength = 0.3.
            Vector3D vDir = exFirstPlateWebCenter - refOrigin;
            double webLength = vDir.Length;

            bool isGeneralSection = imIConnectedBeam.IsGeneralCrossSection();
            bool isWeldedSection = imIConnectedBeam.IsWeldedCrossSection();

            // Both frames take the beam's X axis and origin, and matrixOpposite uses the reversed
            // X, so left-side stiffeners are built mirrored. beamLocalZ is read before any
            // rotation, so it keeps the unrotated axis for rotatedMatrix later.
            IMatrix44 beamLcs = imIConnectedBeam.GetLCS();
            Matrix44 matrix = GeomTools.CreateMatrix(beamLcs.AxisX, beamLcs.Origin);
            CI.Geometry3D.Vector3D beamLocalZ = matrix.AxisZ;
            Matrix44 matrixOpposite = GeomTools.CreateMatrix(GeomTools.Reverse(beamLcs.AxisX), beamLcs.Origin);

            // If PropertiesRef is not IBeamProperties, the cast gives null and both the I-shape
            // and column flags stay false.
            IBeamProperties imConnectedBeamProperties = imIConnectedBeam.PropertiesRef as IBeamProperties;
            var isIShapedBeam = imConnectedBeamProperties != null && imConnectedBeamProperties.IsIsection();
            bool beamIsColumn = imConnectedBeamProperties != null && imConnectedBeamProperties.IsColumn();
            double stiffenerRotation = 0;

            double rotation = imIStiffenerParam.Rotation;
            double stiffenerWidth = imIStiffenerParam.Width;

            // get rotation and move from center to outer edge
            IConnectedBeam beamAtPlate = imIStiffenerParam.StiffenerGeometricParent as IConnectedBeam;
            // Only a beam as geometric parent contributes an angle; any other parent leaves
            // stiffenerRotation at zero and internalCorners false.
            if (beamAtPlate != null)
            {
                List<IPlate> intersectedPlates = CollectStiffenerPlates(imIConnectedBeam, beamAtPlate, 1.7453292519057202e-05);
                IPlate plate = SelectStiffenerPlate(imIConnectedBeam, intersectedPlates);
                // An inner plate switches the rotation below to the frame's Y axis instead of X.
                if (plate.IsInnerPlate())
                {
                    internalCorners = true;
                }
                // The signed angle from the parent beam is later added to the user's Rotation.
                stiffenerRotation = GetSignedAngle(imIConnectedBeam, beamAtPlate, plate, isIShapedBeam, internalCorners);
            }

            // The total rotation is the user value plus the parent-beam angle, passed through
            // MathTools.ZeroTrimmer before the zero test.
            rotation += stiffenerRotation;
            rotation = MathTools.ZeroTrimmer(rotation);

            // The frame origin is moved to the default point so the rotations turn about axes
            // through it; each stiffener's real origin is set later on duplicates.
            Point3D address = new Point3D();
            matrix.SetOrigin(address);

            // A total rotation within 1e-9 of zero leaves both frames unturned.
            if (!MathTools.IsZero(rotation, 1e-09))
            {
                if (internalCorners)
                {
                    // Turning matrix about its own Y axis leaves that axis unchanged, so
                    // matrixOpposite, on the next line, turns about the same axis that matrix
                    // used.
                    matrix.Rotate(rotation, matrix.AxisY);
                    matrixOpposite.Rotate(rotation, matrix.AxisY);
                }
                else
                {
                    // Turning about the frame's own X axis also leaves X unchanged, so both frames
                    // turn about one common axis.
                    matrix.Rotate(rotation, matrix.AxisX);
                    matrixOpposite.Rotate(rotation, matrix.AxisX);
                }
            }

            // If the mirrored frame's Z axis is perpendicular to the beam's Z axis, the dot
            // product is 0 and the method throws before creating any plate.
            if (MathTools.IsZero(Math.Abs(matrixOpposite.AxisZ.Dot(beamLcs.AxisZ)), 1e-06))
            {
                throw new ApplicationException("Stiffener plane is parallel to the beam axis.");
            }

            if (beamAtPlate != null)
            {
                // The origin shift is only applied when the user rotation itself is non-zero, not
                // when the only angle comes from the parent beam.
                if (!MathTools.IsZero(imIStiffenerParam.Rotation, 1e-09))
                {
                    // rotatedMatrix is built from the unrotated local Z and turned by the
                    // parent-beam angle alone, so it differs from matrix by the user rotation.
                    Matrix44 rotatedMatrix = GeomTools.CreateMatrix(beamLcs.AxisX, beamLcs.Origin, beamLocalZ);
                    rotatedMatrix.Rotate(stiffenerRotation, matrix.AxisX);
                    StraightLine plateBeamAxis = beamAtPlate.GetAxisLine();
                    // The beam's bounding box is copied with CircumscribedBox.Copy and grown by 5
                    // before the extension, so that the parent beam's axis line can meet one of
                    // its faces.
                    CircumscribedBox box = CircumscribedBox.Copy((CircumscribedBox)imIConnectedBeam.BoundingBox);
                    box.Extend(5d);
                    IVirtualSurface[] surfaces = box.GetIntersectedSurfaces(plateBeamAxis);
                    // If the parent beam's axis meets no face of the box, the two members do not
                    // touch and the method throws.
                    if (surfaces == null || surfaces.Length == 0)
                    {
                        throw new ApplicationException("The stiffened member does not intersect the beam.");
                    }
                    IVirtualSurface surface = surfaces[0];
                    Plane3D surfacePlane;
                    // The first intersected face supplies the reference plane, taken from its
                    // first plate when it has plates, else from the face's own plane.
                    if (surface.Plates == null || !surface.Plates.Any())
                    {
                        surfacePlane = surface.Plane;
                    }
                    else
                    {
                        surfacePlane = surface.Plates[0].GetPlane(ref refOrigin);
                    }
                    // Both lines start at refOrigin and hit the same plane, one along the fully
                    // rotated Y axis and one along the parent-only Y axis. Their difference moves
                    // refOrigin, and the caller sees the moved point. If both hits coincide, the
                    // shift is zero.
                    Point3D basePoint = surfacePlane.Intersection(refOrigin, matrix.AxisY.ToMediaVector());
                    Vector3D originShift = surfacePlane.Intersection(refOrigin, rotatedMatrix.AxisY.ToMediaVector()) - basePoint;
                    refOrigin = refOrigin + originShift;
                }
            }

            // Counting starts at 1 so the first stiffener sits at exactly bw from the origin.
            int dependOnPosition = 1;
            // At most 100 stiffeners are placed; a count of zero or less skips the loop and adds
            // nothing.
            int numberOfStiffeners = Math.Min(100, Convert.ToInt32(imIStiffenerParam.NumberOfDivision));
            if (numberOfStiffeners > 1)
            {
                // The magnitude is compared, so negative spacing is accepted. For example, with a
                // 10 mm thickness, a spacing of 8 mm throws and a spacing of -12 mm passes.
                if (Math.Abs(imIStiffenerParam.Spacing) < stThickness)
                {
                    throw new ArgumentException("Stiffeners spacing are too close. Increase stiffeners spacing.");
                }
            }
            for (int gusCnt = dependOnPosition; gusCnt <= numberOfStiffeners; gusCnt++)
            {
                // The distance grows linearly with the index. With bw = 0.05 and Spacing = 0.1,
                // the third stiffener sits at 0.05 + 2 * 0.1 = 0.25.
                double gusDist = imIStiffenerParam.bw + (gusCnt - 1) * imIStiffenerParam.Spacing;

                // The distance scales exVectorOnPlateFace as given, so its length multiplies the
                // step along the plate face.
                address = refOrigin + gusDist * exVectorOnPlateFace;

                if (imIConnectedBeam.IsGeometricallyParent())
                {
                    // The candidate point is tested against the beam's geometry with the two
                    // tolerances. Any result other than a full intersection ends the whole method,
                    // and plates added for earlier positions stay in the list.
                    IntersectionResults intersection = imIConnectedBeam.GetGeometry().Intersect(address.ToIPoint3D(), 0.005, 0.0001, false);
                    if (intersection != IntersectionResults.IntersectionFull)
                    {
                        return;
                    }
                }
                else
                {
                    // Without parent geometry, positions beyond the web length end the loop. For
                    // example, webLength 0.3 with gusDist 0.35 stops it, and 0.3 exactly still
                    // builds.
                    if (MathTools.IsGreater(gusDist, webLength, 1e-10))
                    {
                        break;
                    }
                }

                // Duplicates are used so each position gets its own origin while matrix and
                // matrixOpposite keep serving later iterations.
                var realignedMatrix = matrix.Duplicate();
                realignedMatrix.SetOrigin(address);
                var realignedMatrixTopt = matrixOpposite.Duplicate();
                realignedMatrixTopt.SetOrigin(address);

                // && binds tighter than ||, so general sections always take this branch, and
                // welded sections take it only with the owner-shape plate code.
                if (isGeneralSection || isWeldedSection && imIStiffenerParam.ScalloppedPlates() == PlateShapeCode.OwnerShape)
                {
                    OwnerStiffener ownerStiffener = new OwnerStiffener()
                    {
                        ScriptContext = imIScriptExecutionContext,
                        ConnectionModel = imIConnectionModel,
                        StiffenerParam = imIStiffenerParam,
                        Material = imPlateMaterial,
                        Thickness = stThickness,
                        Beam = imIConnectedBeam,
                    };
                    // A full owner-shape stiffener is one plate for the whole member, so the
                    // method returns after the first position whatever the count.
                    if (imIStiffenerParam.FullOwnerShape)
                    {
                        exStiffenerPlates.Add(CreateOwnerShapeStiffener(ownerStiffener));
                        return;
                    }
                    // Otherwise one owner-based plate is built per position using the right-hand
                    // frame only.
                    IPlate plateOnRight = CreateStiffenerPlate(realignedMatrix, ownerStiffener);
                    exStiffenerPlates.Add(plateOnRight);
                }
                else
                {
                    // Custom positions are built from the parameters alone, without a frame, and
                    // the method returns after one plate.
                    if (imIStiffenerParam.PositionCode == Data.PositionCode.Custom)
                    {
                        exStiffenerPlates.Add(CreateStiffenerPlate(imIScriptExecutionContext, imIConnectionModel, imIStiffenerParam, imIConnectedBeam, stThickness, imPlateMaterial));
                        return;
                    }

                    // The section type is parsed from the analysis beam's type string and selects
                    // the builder branch below; unmatched types reach the default case.
                    var cSType = CrossSection.CrossSectionTypeHelper.Parse(imIConnectedBeam.GetBeamFromFEM().Type);
                    IPlate lPlatFlange, rPlatFlange, webPlate;
                    SectionStiffener sectionStiffener;

                    switch (cSType)
                    {
                        case CrossSectionType.IShape:
                        case CrossSectionType.IPE:
                        case CrossSectionType.HEA:
                        case CrossSectionType.HEB:
                            lPlatFlange = null;
                            rPlatFlange = null;
                            webPlate = null;

                            // The type is parsed again to split rolled I/IPE shapes from HEA/HEB
                            // shapes inside this shared branch.
                            var cssSectionType = CrossSection.CrossSectionTypeHelper.Parse(imIConnectedBeam.GetBeamFromFEM().Type);
                            switch (cssSectionType)
                            {
                                case CrossSectionType.IShape:
                                case CrossSectionType.IPE:
                                    // FirstOrDefault returns a default pair when no plate has the
                                    // flag, so the key becomes 0 in that case.
                                    int bottomFlangeKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.BottomFlange)).Key;
                                    int topFlangeKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.TopFlange)).Key;
                                    int webKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.Web)).Key;
                                    // For I-shaped beams the top flange is taken as the right
                                    // (first) flange; otherwise the flanges are swapped.
                                    if (isIShapedBeam)
                                    {
                                        rPlatFlange = imIConnectedBeam.Plates[topFlangeKey];
                                        lPlatFlange = imIConnectedBeam.Plates[bottomFlangeKey];
                                        webPlate = imIConnectedBeam.Plates[webKey];
                                    }
                                    else
                                    {
                                        rPlatFlange = imIConnectedBeam.Plates[bottomFlangeKey];
                                        lPlatFlange = imIConnectedBeam.Plates[topFlangeKey];
                                        webPlate = imIConnectedBeam.Plates[webKey];
                                    }
                                    // The section width is only used when UseSectionWidth is set
                                    // and no width was given. Widths up to 0.002 are turned into
                                    // 0, so 0.0015 becomes 0 and 0.15 stays.
                                    if (imIStiffenerParam.UseSectionWidth && MathTools.IsZero(stiffenerWidth, 1e-09))
                                    {
                                        stiffenerWidth = (cssSection.Components.Items[0].Geometry as CssSteelShapeIrec).Width;
                                        stiffenerWidth = MathTools.IsLessOrEqual(stiffenerWidth, 0.002, 1e-10) ? 0d : stiffenerWidth;
                                    }
                                    break;

                                case CrossSectionType.HEA:
                                case CrossSectionType.HEB:
                                    // Here the flanges are always assigned by part type, top to
                                    // left and bottom to right, without looking at isIShapedBeam.
                                    int tbfRight = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.BottomFlange)).Key;
                                    int tbfLeft = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.TopFlange)).Key;
                                    int tbwWeb = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.Web)).Key;
                                    Rectangle2D outerEdge = cssSection.Components.Items[0].Geometry as Rectangle2D;
                                    Rectangle2D outerEdgeShift2 = cssSection.Components.Items[1].Geometry as Rectangle2D;

                                    lPlatFlange = imIConnectedBeam.Plates[tbfLeft];
                                    rPlatFlange = imIConnectedBeam.Plates[tbfRight];
                                    webPlate = imIConnectedBeam.Plates[tbwWeb];

                                    // exRect is rebuilt centred on zero with half the larger of
                                    // the first two component widths, and Top and Bottom are kept.
                                    // Widths of 0.30 and 0.28 give a rectangle from -0.15 with
                                    // width 0.30, and the caller sees it.
                                    var outerWidth = 0.5 * Math.Max(outerEdge.Width, outerEdgeShift2.Width);
                                    var outerTop = exRect.Top;
                                    var outerBottom = exRect.Bottom;
                                    exRect = new Rect(-outerWidth, outerTop, 2d * outerWidth, outerBottom - outerTop);
                                    break;

                                default:
                                    break;
                            }

                            // The first flange thickness comes from the right flange and the
                            // second from the left. The plate order is right, web, left for beams
                            // and left, web, right for columns.
                            sectionStiffener = new SectionStiffener()
                            {
                                ScriptContext = imIScriptExecutionContext,
                                ConnectionModel = imIConnectionModel,
                                StiffenerParam = imIStiffenerParam,
                                Bounds = exRect,
                                IsRightSide = true,
                                Offset = 0d,
                                FirstFlangeThickness = rPlatFlange.Thickness,
                                SecondFlangeThickness = lPlatFlange.Thickness,
                                WebThickness = webPlate.Thickness,
                                Material = imPlateMaterial,
                                Thickness = stThickness,
                                Gap = imIStiffenerParam.Gap,
                                Rotation = rotation,
                                Width = stiffenerWidth,
                                IsIShaped = isIShapedBeam,
                                IsColumn = beamIsColumn,
                                Plates = !beamIsColumn ? new IPlate[] { rPlatFlange, webPlate, lPlatFlange } : new IPlate[] { lPlatFlange, webPlate, rPlatFlange },
                                InternalCorners = internalCorners,
                            };
                            // A zero position code, or one with the RightSide bit, builds the
                            // right-hand stiffener on the rotated frame.
                            if (imIStiffenerParam.PositionCode == 0 || (imIStiffenerParam.PositionCode & Data.PositionCode.RightSide) == Data.PositionCode.RightSide)
                            {
                                exStiffenerPlates.Add(BuildStiffenerGeometry(realignedMatrix, sectionStiffener));
                            }
                            // A non-zero code without the LeftSide bit stops here. So code 0
                            // builds both sides, RightSide only builds one, and LeftSide only
                            // builds just the left.
                            if (imIStiffenerParam.PositionCode != 0 && (imIStiffenerParam.PositionCode & Data.PositionCode.LeftSide) != Data.PositionCode.LeftSide)
                            {
                                break;
                            }
                            // The same SectionStiffener is reused with the flag switched after the
                            // right-hand build, and the mirrored frame places the left plate.
                            sectionStiffener.IsRightSide = false;
                            exStiffenerPlates.Add(BuildStiffenerGeometry(realignedMatrixTopt, sectionStiffener));
                            break;

                        case CrossSectionType.TShape:
                            // calculate Tsections
                            int tFlangeKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.TopFlange)).Key;
                            int tWebKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.Web)).Key;
                            IPlate tFlange = imIConnectedBeam.Plates[tFlangeKey];
                            IPlate tWeb = imIConnectedBeam.Plates[tWebKey];

                            sectionStiffener = new SectionStiffener()
                            {
                                ScriptContext = imIScriptExecutionContext,
                                ConnectionModel = imIConnectionModel,
                                StiffenerParam = imIStiffenerParam,
                                Bounds = exRect,
                                IsRightSide = true,
                                Offset = 0d,
                                FirstFlangeThickness = 0d,
                                SecondFlangeThickness = tFlange.Thickness,
                                WebThickness = tWeb.Thickness,
                                Material = imPlateMaterial,
                                Thickness = stThickness,
                                Gap = imIStiffenerParam.Gap,
                                Rotation = rotation,
                                Width = stiffenerWidth,
                                IsIShaped = isIShapedBeam,
                                IsColumn = beamIsColumn,
                                Plates = new IPlate[] { tFlange, tWeb },
                            };
                            // The same side rules as the I-shape branch apply, using the tee
                            // builder.
                            if (imIStiffenerParam.PositionCode == 0 || (imIStiffenerParam.PositionCode & Data.PositionCode.RightSide) == Data.PositionCode.RightSide)
                            {
                                exStiffenerPlates.Add(BuildTeeStiffenerGeometry(realignedMatrix, sectionStiffener));
                            }
                            if (imIStiffenerParam.PositionCode != 0 && (imIStiffenerParam.PositionCode & Data.PositionCode.LeftSide) != Data.PositionCode.LeftSide)
                            {
                                break;
                            }
                            sectionStiffener.IsRightSide = false;
                            exStiffenerPlates.Add(BuildTeeStiffenerGeometry(realignedMatrixTopt, sectionStiffener));
                            break;

                        case CrossSectionType.Channel:
                        case CrossSectionType.ColdFormedChannel:
                            // calculate channels
                            int chBottomKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.BottomFlange)).Key;
                            int chTopKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.TopFlange)).Key;
                            int chWebKey = imIConnectedBeam.Plates.FirstOrDefault(p => p.Value.PartType.HasFlag(ConnectionPartType.Web)).Key;
                            CssSteelChannel channel = cssSection.Components.Items[0].Geometry as CssSteelChannel;
                            // A channel stiffener without a width takes the channel's full width.
                            if (MathTools.IsZero(stiffenerWidth, 1e-09))
                            {
                                stiffenerWidth = channel.Width;
                            }
                            sectionStiffener = new SectionStiffener()
                            {
                                ScriptContext = imIScriptExecutionContext,
                                ConnectionModel = imIConnectionModel,
                                StiffenerParam = imIStiffenerParam,
                                Bounds = exRect,
                                IsRightSide = true,
                                Offset = exRect.Left + 0.5 * channel.Tw,
                                FirstFlangeThickness = channel.Tf,
                                SecondFlangeThickness = channel.Tf,
                                WebThickness = channel.Tw,
                                Material = imPlateMaterial,
                                Thickness = stThickness,
                                Gap = imIStiffenerParam.Gap,
                                Rotation = rotation,
                                Width = stiffenerWidth,
                                IsIShaped = isIShapedBeam,
                                IsColumn = beamIsColumn,
                                Plates = !beamIsColumn
                                    ? new IPlate[] { imIConnectedBeam.Plates[chBottomKey], imIConnectedBeam.Plates[chWebKey], imIConnectedBeam.Plates[chTopKey] }
                                    : new IPlate[] { imIConnectedBeam.Plates[2], imIConnectedBeam.Plates[3], imIConnectedBeam.Plates[1] },
                            };
                            // Channels get a single right-hand stiffener per position, with no
                            // PositionCode check.
                            exStiffenerPlates.Add(BuildStiffenerGeometry(realignedMatrix, sectionStiffener));
                            break;

                        case CrossSectionType.CssSteelCircleHollow:
                            IPlate innerPlateC = null;
                            IPlate outerPlateC = null;
                            IPlate webPlateCs = null;
                            // The scan assigns plates by part flag and stops once three flagged
                            // plates are found; top flange counts as inner and bottom as outer.
                            int i = 0;
                            foreach (var exPIndex in imIConnectedBeam.Plates)
                            {
                                IPlate pl = exPIndex.Value;
                                if (pl.PartType.HasFlag(ConnectionPartType.TopFlange))
                                {
                                    innerPlateC = pl;
                                    i++;
                                }
                                else if (pl.PartType.HasFlag(ConnectionPartType.BottomFlange))
                                {
                                    outerPlateC = pl;
                                    i++;
                                }
                                else if (pl.PartType.HasFlag(ConnectionPartType.Web))
                                {
                                    webPlateCs = pl;
                                    i++;
                                }
                                if (i == 3)
                                {
                                    break;
                                }
                            }
                            // All thicknesses come from the tube wall, and a missing width falls
                            // back to the section width.
                            var cSections = cssSection.Components.Items[0].Geometry as CssSteelShapeThinWall;
                            if (MathTools.IsZero(stiffenerWidth, 1e-09))
                            {
                                stiffenerWidth = cSections.Width;
                            }
                            sectionStiffener = new SectionStiffener()
                            {
                                ScriptContext = imIScriptExecutionContext,
                                ConnectionModel = imIConnectionModel,
                                StiffenerParam = imIStiffenerParam,
                                Bounds = exRect,
                                IsRightSide = true,
                                Offset = exRect.Left + 0.5 * cSections.Thickness,
                                FirstFlangeThickness = cSections.Thickness,
                                SecondFlangeThickness = cSections.Thickness,
                                WebThickness = cSections.Thickness,
                                Material = imPlateMaterial,
                                Thickness = stThickness,
                                Gap = imIStiffenerParam.Gap,
                                Rotation = rotation,
                                Width = stiffenerWidth,
                                IsIShaped = isIShapedBeam,
                                IsColumn = beamIsColumn,
                                Plates = new IPlate[] { outerPlateC, webPlateCs, innerPlateC },
                            };
                            // A circular hollow section gets one stiffener per position on the
                            // right-hand frame.
                            IPlate pgCircle = BuildStiffenerGeometry(realignedMatrix, sectionStiffener);
                            exStiffenerPlates.Add(pgCircle);
                            break;

                        case CrossSectionType.CssSteelTubeRectHollow:
                            IPlate topPlate = null;
                            IPlate bottomPlate = null;
                            IPlate[] webPlates = new IPlate[3];
                            // j counts flagged plates and stops the scan at five; l places webs in
                            // the order found.
                            int j = 0;
                            int l = 0;
                            foreach (var exPIndex in imIConnectedBeam.Plates)
                            {
                                IPlate pl = exPIndex.Value;
                                if (pl.PartType.HasFlag(ConnectionPartType.TopFlange))
                                {
                                    topPlate = pl;
                                    j++;
                                }
                                else if (pl.PartType.HasFlag(ConnectionPartType.BottomFlange))
                                {
                                    bottomPlate = pl;
                                    j++;
                                }
                                else if (pl.PartType.HasFlag(ConnectionPartType.Web))
                                {
                                    webPlates[l] = pl;
                                    j++;
                                    l++;
                                }
                                if (j == 5)
                                {
                                    break;
                                }
                            }
                            var cSec = cssSection.Components.Items[0].Geometry as CssSteelShapeThinWall;
                            if (MathTools.IsZero(stiffenerWidth, 1e-09))
                            {
                                stiffenerWidth = cSec.Width;
                            }
                            // The bounds are narrowed by one wall thickness. A width of 0.20 with
                            // a 0.01 wall gives 0.19.
                            Rect innerBounds = new Rect(exRect.Left, exRect.Top, exRect.Width - cSec.Thickness, exRect.Height);
                            sectionStiffener = new SectionStiffener()
                            {
                                ScriptContext = imIScriptExecutionContext,
                                ConnectionModel = imIConnectionModel,
                                StiffenerParam = imIStiffenerParam,
                                Bounds = innerBounds,
                                IsRightSide = true,
                                Offset = innerBounds.Left + 0.5 * cSec.Thickness,
                                FirstFlangeThickness = cSec.Thickness,
                                SecondFlangeThickness = cSec.Thickness,
                                WebThickness = cSec.Thickness,
                                Material = imPlateMaterial,
                                Thickness = stThickness,
                                Gap = imIStiffenerParam.Gap,
                                Rotation = rotation,
                                Width = stiffenerWidth,
                                IsIShaped = isIShapedBeam,
                                IsColumn = beamIsColumn,
                                Plates = new IPlate[] { bottomPlate, webPlates[1], topPlate, webPlates[0], webPlates[2] },
                            };
                            IPlate pgTube = BuildTubeStiffenerGeometry(realignedMatrix, sectionStiffener);
                            exStiffenerPlates.Add(pgTube);
                            break;

                        // Any other section type throws on the first position that reaches this
                        // switch.
                        default:
                            throw new Exception();
                    }
                }
            }
        }
    }
}
