/*
 * Builds the linear dimension lines for a timber connecting plate joint. It sorts the given plates
 * by part type and finds the fastener grid whose parameters are the inserted plate's fastening. It
 * then builds point chains in each plate's local frame, shifting points by the connection's
 * offsets, thicknesses and lengths. Each chain group becomes a DimLineLinearVM with a position, an
 * orientation matrix and collision points, and is added both to the target model and to the cache
 * list. Nothing is drawn if the inserted or bottom plate is missing or no grid matches; top plate
 * and tongue dimensions appear only when those parts exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.DataModel;
using CI.GraphicModel;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.Presentation2D.Composits.Dimensions;
using CI.Presentation2D.Composits.Annotations;
using CI.CommonUI.SceneHelper;
using SyneLin.Connections;
using CI.HistoryMng;
using System.Windows.Media;
using SyneLin.Connections.Model;
using SyneLin.Presentation.Scene3D;
using ConModeler.ConnectionPlugIn.Service.Scene2D;
using System.Windows;
using SyneLin.ConnectionPresenter;
using ConModeler.ConnectionPlugIn.Service.ViewModel.BuilderItems;
using CI.Presentation2D.Formatting.Text;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {


    private void DrawDimensionLinesTimberConnectingPlate(IConnectionDataRepository arg, IDataModel target, ITimberConnectingPlateParam tcpl, IConnectedBeam beam, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache, ConSceneBuilderSetup setup)
    {
        // Each query keeps only IPlate parts of one part type; the four are filtered
        // independently, so the same input list is scanned once per type.
        var top = plates.Where((IConnectionPart plt) => plt is IPlate plate && plate.PartType == EPlatePartType.TopPlate).Select(p => p as IPlate);
        var bottom = plates.Where((IConnectionPart plt) => plt is IPlate plate && plate.PartType == EPlatePartType.BottomPlate).Select(p => p as IPlate);
        var tglue = plates.Where((IConnectionPart plt) => plt is IPlate plate && plate.PartType == EPlatePartType.TongueMember).Select(p => p as IPlate);
        var inserted = plates.Where((IConnectionPart plt) => plt is IPlate plate && plate.PartType == EPlatePartType.InsertedPlate).Select(p => p as IPlate);

        var memberBeam = tcpl.ConnectedMember;
        var plt1 = memberBeam.Plates.Values.First();

        /// Timber connecting plate parts
        var pltTop = top.FirstOrDefault(); //TopPlate
        var pltBottom = bottom.FirstOrDefault(); //BottomPlate
        var pltTongue = tglue.FirstOrDefault(); //TongueMember
        var pltInserted = inserted.FirstOrDefault(); //InsertedPlate

        // TCPL parts are mandatory
        if (pltInserted is null || pltBottom is null)
            return;

        List<IPoint3D> dimsAll = new List<IPoint3D>();
        List<IList<IPoint3D>> dimsAll2 = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> dimtop2 = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> dimbottom = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> dimbottom2 = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> dimtop = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> dimtopHeight = new List<IList<IPoint3D>>();
        List<IPoint3D> ttdim = new List<IPoint3D>();
        List<IList<IPoint3D>> ttdim1 = new List<IList<IPoint3D>>();
        List<IList<IPoint3D>> ttdim2 = new List<IList<IPoint3D>>();
        List<IPoint3D> ttop = new List<IPoint3D>();
        List<IPoint3D> tbottom = new List<IPoint3D>();
        List<IPoint3D> topoints = new List<IPoint3D>();
        List<IPoint3D> botbot = new List<IPoint3D>();
        List<IPoint3D> wrn = new List<IPoint3D>();
        List<IPoint3D> vertDim1 = new List<IPoint3D>();
        List<IPoint3D> vertDimTop = new List<IPoint3D>();
        List<IPoint3D> vertDimBot = new List<IPoint3D>();
        List<IPoint3D> vertsTop = new List<IPoint3D>();
        List<IPoint3D> tToZ = new List<IPoint3D>();
        List<IPoint3D> bgToTTo = new List<IPoint3D>();
        List<IPoint3D> bgTo = new List<IPoint3D>();


        // Every plate except the bottom ones, plus the connected member's plates, is sampled into
        // vertsTop, which serves as collision geometry for the main chains so their labels avoid
        // those outlines.
        var tempContent = plates.Except(bottom).ToList();
        tempContent.AddRange(tcpl.ConnectedMember.Plates.Values);
        foreach (var p in tempContent)
        {
            GeomOperation.ConvertPolylineToPointList((p as IPlate).Geometry.Outline, vertsTop, false, 15);
        }
        GeomOperation.ConvertPolylineToPointList(tcpl.ConnectedMember.Plates.Values.First().Geometry.Outline, vertDim1, false, 15);
        GeomOperation.ConvertPolylineToPointList(pltBottom.Geometry.Outline, vertDimBot, false, 15);

        // matrixBottom turns the bottom plate frame a quarter turn about its Y axis; matrixBottom2
        // adds a second quarter turn about the new Z axis, giving a second viewing plane for the
        // cross-direction dimensions.
        var matrixBottom = new Matrix44(pltBottom.LCS);
        matrixBottom.Rotate(Math.PI / 2, matrixBottom.AxisY);
        var matrixBottom2 = new Matrix44(matrixBottom);
        matrixBottom2.Rotate(Math.PI / 2, matrixBottom2.AxisZ);

        IFastenerGrid fastenerGridInsPlateRight = null;
        IFastenerGrid fastenerGridTonguePlateRight = null;

        var fasInsPlate = tcpl.FasteningOnInsertedPlate;
        var fasTonguePlate = tcpl.FasteningOnTonguePlate;

        var grids = model.GetConnectorGridsConnectingThePlate(pltInserted);

        // Grids are matched by reference equality of their Parameters with the inserted plate
        // fastening, and the first match wins.
        foreach (IFastenerGrid grd in grids) {
            if (grd.Parameters == fasInsPlate) {
                fastenerGridInsPlateRight = grd;
                break;
            }
        }
        if (fastenerGridInsPlateRight is null)
            return;

        // At this point the bottom plate is known to be non-null, so w1 is the top plate thickness
        // when a top plate exists and the bottom plate thickness otherwise.
        double w1 = 0.01;
        if (pltTop != null)
            w1 = pltTop.Thickness;
        else if (pltBottom != null)
            w1 = pltBottom.Thickness;

        // Each thickness falls back to the previous one when it is zero: with PlateThickness 0,
        // Thickness 0, lid thickness 0 and a 0.02 top plate, t1, t4 and t3 all become 0.02.
        double t1 = tcpl.PlateThickness.IsZero(1e-9) ? w1 : tcpl.PlateThickness;
        double t4 = tcpl.Thickness.IsZero(1e-9) ? t1 : tcpl.Thickness;
        var t3 = tcpl.ConnectionLidThickness.IsZero(1e-9) ? t4 : tcpl.ConnectionLidThickness;

        // If the grid yields no points, dimsAll and wrn stay empty, yet the main dimension element
        // below is still created from them.
        var xgapF = GetDimensionLinePointsWithoutBegin(false, fastenerGridInsPlateRight.LCS, fasInsPlate);
        var dimsAtter = xgapF.ToList();

        if (dimsAtter.Count > 0)
        {
            dimsAll.AddRange(dimsAtter);
            // The last grid point is moved along the inserted plate's local X by
            // InsertedPlateBoltEndOffset, e.g. local X 0.30 with offset 0.05 becomes 0.35, marking
            // the bolt end.
            IPoint3D vec = new Point3D(dimsAtter.Last());
            var loc = pltInserted.LCS.TransformToLCS(vec);
            loc.X += tcpl.InsertedPlateBoltEndOffset;
            vec = pltInserted.LCS.TransformToGCS(loc);
            dimsAll.Add(vec);
            var gFasteningGridRight1 = new Point3D(fastenerGridInsPlateRight.LCS.Origin);
            dimsAll.Add(gFasteningGridRight1);
            
            // A second point lies t3 behind the grid origin along the inserted plate's negative
            // local X; the tongue and position chains start from it.
            IPoint3D gFasteningGridRightSpecial = new Point3D(gFasteningGridRight1);
            var locSF1 = pltInserted.LCS.TransformToLCS(gFasteningGridRightSpecial);
            locSF1.X -= t3;
            gFasteningGridRightSpecial = pltInserted.LCS.TransformToGCS(locSF1);

            dimsAll.Add(gFasteningGridRightSpecial);

            // wrn is a separate two-point chain from the grid origin to the bolt-end point, added
            // to the same dimension element as the main chain.
            wrn.Add(gFasteningGridRight1);
            wrn.Add(vec);

            if (pltTongue is not null)
            {
                // ttdim runs from the lid point back along local X by ConnectionTongueLength,
                // measuring the tongue length.
                ttdim.Add(gFasteningGridRightSpecial);
                IPoint3D zTosTT = new Point3D(gFasteningGridRightSpecial);
                var locttdim = pltInserted.LCS.TransformToLCS(zTosTT);
                locttdim.X -= tcpl.ConnectionTongueLength;
                zTosTT = pltInserted.LCS.TransformToGCS(locttdim);
                ttdim.Add(zTosTT);

                IEnumerable<IFastenerGrid> grds = null;
                foreach (IPlate ppp in tglue)
                {
                    grds = model.GetConnectorGridsConnectingThePlate(ppp);
                    if (grids is not null)
                        break;
                }

                // The tongue grid is matched the same way as the inserted plate grid; its points
                // from the start of the grid are appended to the main chain.
                if (fasTonguePlate is not null && grds is not null)
                {
                    foreach (IFastenerGrid grd in grds)
                    {
                        if (grd.Parameters == fasTonguePlate)
                        {
                            fastenerGridTonguePlateRight = grd;
                            break;
                        }
                    }
                    if (fastenerGridTonguePlateRight is not null)
                    {
                        var tongeXGap = GetDimensionLinePointsFromBegin(false, fastenerGridTonguePlateRight.LCS, fasTonguePlate);
                        var tongueTExt = tongeXGap.ToList();
                        if (tongueTExt.Count > 0)
                        {
                            dimsAll.AddRange(tongueTExt);
                        }
                    }
                }

                // top plate outer edge
                if (pltTop is not null)
                {
                    // The top plate origin shifted by half of PlateWidth along its local X adds
                    // the top plate's outer edge to the main chain.
                    IPoint3D vecExX1 = new Point3D(pltTop.LCS.Origin);
                    var loc1 = pltTop.LCS.TransformToLCS(vecExX1);
                    loc1.X += tcpl.PlateWidth * 0.5;
                    vecExX1 = pltTop.LCS.TransformToGCS(loc1);
                    dimsAll.Add(vecExX1);
                }

                // This chain measures ConnectionXposition back from the lid point and is drawn on
                // the opposite side in the rotated bottom frame.
                IPoint3D vertExBot = new Point3D(gFasteningGridRightSpecial);
                var locExBot = pltInserted.LCS.TransformToLCS(vertExBot);
                locExBot.X -= tcpl.ConnectionXposition;
                vertExBot = pltInserted.LCS.TransformToGCS(locExBot);
                tbottom.Add(gFasteningGridRightSpecial);
                tbottom.Add(vertExBot);
                dimtop.Add(tbottom);
                var linearDLTop = new DimLineLinearVM(dimtop);
                linearDLTop.DimensionPosition = 0.1;
                linearDLTop.LCS = matrixBottom;
                linearDLTop.OppositeSide = true;
                linearDLTop.CollisionPoints = vertDim1;
                target.AddDataElement(linearDLTop);
                cache.Add(linearDLTop);

                // Tongue height
                var width = tcpl.ConnectionTongueWidth;
                // sw2 and sr2 lie symmetrically about the tongue origin along its local Y; a
                // tongue width of 0.1 places them at +0.05 and -0.05.
                IPoint3D sw2 = new Point3D(pltTongue.LCS.Origin);
                var loc3 = pltTongue.LCS.TransformToLCS(sw2);
                loc3.Y += width * 0.5;
                sw2 = pltTongue.LCS.TransformToGCS(loc3);
                IPoint3D sr2 = new Point3D(pltTongue.LCS.Origin);
                var loc4 = pltTongue.LCS.TransformToLCS(sr2);
                loc4.Y -= width * 0.5;
                sr2 = pltTongue.LCS.TransformToGCS(loc4);

                // Only when a tongue grid was found does an extra chain combine its points in the
                // cross direction with the two tongue edges; bgToTTo below always measures the
                // edges alone.
                if (fasTonguePlate is not null && grds is not null && fastenerGridTonguePlateRight is not null)
                {
                    var tongeGapTop = GetDimensionLinePointsWithoutBegin(true, fastenerGridTonguePlateRight.LCS, fasTonguePlate);
                    var dimsAtterTop = tongeGapTop.ToList();
                    if (dimsAtterTop.Count > 0)
                    {
                        bgTo.AddRange(dimsAtterTop);
                    }
                    bgTo.Add(sw2);
                    bgTo.Add(sr2);
                    dimtop2.Add(bgTo);
                }
            
                bgToTTo.Add(sw2);
                bgToTTo.Add(sr2);
                dimtop2.Add(bgToTTo);
                var lindC4 = new DimLineLinearVM(dimtop2);
                lindC4.DimensionPosition = 0.1;
                lindC4.LCS = matrixBottom2;
                lindC4.OppositeSide = false;
                lindC4.CollisionPoints = vertDim1;
                target.AddDataElement(lindC4);
                cache.Add(lindC4);
            }
        }
        // The main dimension element groups the fastener chain, the tongue length chain when a
        // tongue exists, and the grid-to-bolt-end chain.
        dimsAll2.Add(dimsAll);

        if (pltTongue is not null)
            dimsAll2.Add(ttdim);
        dimsAll2.Add(wrn);
        var linearDL = new DimLineLinearVM(dimsAll2);
        linearDL.DimensionPosition = 0.08;
        linearDL.LCS = matrixBottom;
        linearDL.OppositeSide = false;
        linearDL.CollisionPoints = vertsTop;
        target.AddDataElement(linearDL);
        cache.Add(linearDL);

        // The member's local bounding box corners are taken at X zero in the inserted plate's
        // frame and brought back into that frame, so only their Y and Z values feed the rectangle.
        var boxTooth = memberBeam.BoundingBoxInLcs;
        var matList = pltInserted.LCS;
        var vec3 = matList.TransformToGCS(new Point3D(0d,
                                                      boxTooth.MinimumValue.Y,
                                                      boxTooth.MinimumValue.Z));
        var vec4 = matList.TransformToGCS(new Point3D(0d, boxTooth.MaximumValue.Y, boxTooth.MaximumValue.Z));

        var lc1 = matList.TransformToLCS(vec3);
        var lc2 = matList.TransformToLCS(vec4);

        // Rect orders its two corners, so Left is the smaller Y and Top the smaller Z whichever
        // box corner was larger.
        var rect = new System.Windows.Rect(new System.Windows.Point(lc1.Y, lc1.Z),
                                           new System.Windows.Point(lc2.Y, lc2.Z));
        // Both corner points use rect.Left in the local X slot and Top or Bottom in the local Y
        // slot, giving the two ends of one rectangle edge.
        var ogXXXX = new Point3D(rect.Left, rect.Top, 0.0);
        var ogYYY1 = matList.TransformToGCS(ogXXXX);
        var oggg2 = new Point3D(rect.Left, rect.Bottom, 0.0);
        var oggg1 = matList.TransformToGCS(oggg2);

        ttop.Add(ogYYY1);
        ttop.Add(oggg1);
        // The fastener points are appended after the two edge points, so this chain measures the
        // grid positions against the member edges.
        var temp = GetDimensionLinePointsWithoutBegin(true, fastenerGridInsPlateRight.LCS, fasInsPlate);
        CI.Extension.AddRange(ttop, temp);
        tToZ.Add(ogYYY1);
        tToZ.Add(oggg1);
        // The edge points move outward by InsertedPlateSurfaceOffset: Top is shifted down and
        // Bottom up, so with Top -0.1, Bottom 0.1 and offset 0.02 they become -0.12 and 0.12.
        IPoint3D zTooYYY1 = new Point3D(ogYYY1);
        var locoggg2 = pltInserted.LCS.TransformToLCS(zTooYYY1);
        locoggg2.Y -= tcpl.InsertedPlateSurfaceOffset;
        zTooYYY1 = pltInserted.LCS.TransformToGCS(locoggg2);
        IPoint3D gNewNamthng2 = new Point3D(oggg1);
        var locoldNamethng2 = pltInserted.LCS.TransformToLCS(gNewNamthng2);
        locoldNamethng2.Y += tcpl.InsertedPlateSurfaceOffset;
        gNewNamthng2 = pltInserted.LCS.TransformToGCS(locoldNamethng2);
        tToZ.Add(zTooYYY1);
        tToZ.Add(gNewNamthng2);
        ttdim1.Add(ttop);
        ttdim1.Add(tToZ);

        var lindC1 = new DimLineLinearVM(ttdim1);
        lindC1.DimensionPosition = 0.08;
        lindC1.LCS = matrixBottom2;
        lindC1.OppositeSide = true;
        lindC1.CollisionPoints = vertsTop;
        target.AddDataElement(lindC1);
        cache.Add(lindC1);

        // Top Plate     
        if (pltTop is not null)
        {
            // Only the first top plate is used, and it is fetched again from the query each time
            // it is needed.
            var matrixTop = new Matrix44(top.FirstOrDefault().LCS);
            List<IPoint3D> vertexTop = new();
            GeomOperation.ConvertPolylineToPointList(top.FirstOrDefault().Geometry.Outline, vertexTop, false, 15);

            // Calculate bounding box of unoffseted top plate
            BoundingBox3D box = new BoundingBox3D();
            foreach (ISegment3D oneSegment in top.FirstOrDefault().OriginalGeometry.Outline.Segments)
            {
                IPoint3D startPoint = top.FirstOrDefault().LCS.TransformToLCS(oneSegment.StartPoint);
                IPoint3D endPoint = top.FirstOrDefault().LCS.TransformToLCS(oneSegment.EndPoint);
                box.Inflate(startPoint);
                box.Inflate(endPoint);
            }

            // GLobal coordinates of vertical dimension between the inner edge of top plate and outer edge of its other edge
            var vecInnerTopG = top.FirstOrDefault().LCS.TransformToGCS(new Point3D(box.MaximumValue.X, box.MaximumValue.Y, 0.0));
            var vecInnerBoxL = top.FirstOrDefault().LCS.TransformToGCS(new Point3D(box.MinimumValue.X, box.MinimumValue.Y, 0.0));

            topoints.Add(vecInnerTopG);
            topoints.Add(vecInnerBoxL);
            ttdim2.Add(topoints);

            var position = 0.2;

            var linearDLTops = new DimLineLinearVM(ttdim2);
            linearDLTops.DimensionPosition = position;
            linearDLTops.LCS = matrixTop;
            linearDLTops.OppositeSide = true;
            linearDLTops.CollisionPoints = vertexTop;
            target.AddDataElement(linearDLTops);
            cache.Add(linearDLTops);

            // dmension line top plate height
            var matrix2 = new Matrix44(top.FirstOrDefault().LCS);
            matrix2.Rotate(Math.PI / 2, matrix2.AxisZ);
            var vertTop = top.FirstOrDefault().LCS.TransformToGCS(new Point3D(box.MinimumValue.X, box.MinimumValue.Y, 0.0));
            var vertTop1 = top.FirstOrDefault().LCS.TransformToLCS(vertTop);
            vertTop1.Y += tcpl.PlateHeight;
            vertTop = top.FirstOrDefault().LCS.TransformToGCS(vertTop1);
            vertDimTop.Add(vecInnerBoxL);
            vertDimTop.Add(vertTop);
            dimtopHeight.Add(vertDimTop);
            var linearDLTop = new DimLineLinearVM(dimtopHeight);
            linearDLTop.DimensionPosition = 0.08;
            linearDLTop.LCS = matrix2;
            linearDLTop.OppositeSide = false;
            linearDLTop.CollisionPoints = vertexTop;
            target.AddDataElement(linearDLTop);
            cache.Add(linearDLTop);
        }

        // BottomPlate     
        var box2 = new BoundingBox3D();
        foreach (ISegment3D oneSegment in bottom.FirstOrDefault().OriginalGeometry.Outline.Segments)
        {
            IPoint3D startPoint = bottom.FirstOrDefault().LCS.TransformToLCS(oneSegment.StartPoint);
            IPoint3D endPoint = bottom.FirstOrDefault().LCS.TransformToLCS(oneSegment.EndPoint);
            box2.Inflate(startPoint);
            box2.Inflate(endPoint);
        }
        botbot.Add(bottom.FirstOrDefault().LCS.TransformToGCS(box2.MinimumValue));
        botbot.Add(bottom.FirstOrDefault().LCS.TransformToGCS(box2.MaximumValue));
        var matrixxBot2 = new Matrix44(bottom.FirstOrDefault().LCS);

        dimbottom.Add(botbot);
        var linearDLBottom = new DimLineLinearVM(dimbottom);
        linearDLBottom.DimensionPosition = 0.17;
        linearDLBottom.LCS = matrixxBot2;
        linearDLBottom.OppositeSide = false;
        linearDLBottom.CollisionPoints = vertDimBot;
        target.AddDataElement(linearDLBottom);
        cache.Add(linearDLBottom);
        // The same pair is dimensioned a second time in a frame built from the bottom plate's Y
        // and X axes in that order, on the opposite side.
        var matrix41 = new Matrix44(bottom.FirstOrDefault().LCS.AxisY, bottom.FirstOrDefault().LCS.AxisX);
        dimbottom2.Add(botbot);
        var linearLDL = new DimLineLinearVM(dimbottom2);
        linearLDL.DimensionPosition = 0.08;
        linearLDL.LCS = matrix41;
        linearLDL.OppositeSide = true;
        linearLDL.CollisionPoints = vertDimBot;
        target.AddDataElement(linearLDL);
        cache.Add(linearLDL);
    }


    }
}
