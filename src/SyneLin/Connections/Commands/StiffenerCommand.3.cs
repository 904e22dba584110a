/*
 * Builds stiffener plates for a section connection: each of the two methods creates a plate, sets
 * it up from a SectionStiffener and the given lcs, and draws a closed outline. The outline is a
 * chain of segments, each starting where the previous one ends, built from points whose third
 * coordinate is 0. When the chamfer condition holds, corners are cut using LeftSignedDepth and
 * RightSignedDepth. CreateCornerStiffenerPlate shifts its ends by section-derived offsets and
 * welds up to two edges, while CreateFullStiffenerPlate keeps the exact edge coordinates and welds
 * up to five. Both follow the same order: outline, SingletonHolder1342 and PlateTransformHolder,
 * welds, then UpdateGeometry.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Singletons;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Builds a plate that spans from the centroid coordinate to the left edge extent across,
        /// and from startY to endY along. One corner may be cut, and its depth shrinks as the
        /// section offset grows.
        /// </summary>
        static IPlate CreateCornerStiffenerPlate(Matrix44 lcs, SectionStiffener stiffenerData)
        {
            // The plate's setup comes from stiffenerData, with part type StiffenerPlate and lcs
            // assigned before any outline point exists. Every corner below is also passed through
            // lcs, so the outline and the plate share one frame.
            IPlate plate = SingletonHolder0845.Call();
            StaticHolder060.Invoke(plate, InstanceHolder56.Invoke(stiffenerData));
            InstanceHolder0144.Invoke(plate, ConnectionPartType.StiffenerPlate);
            SelfHolder0032.Invoke(plate, lcs);
            SelfHolder060.Invoke(plate, InstanceHolder0369.Invoke(stiffenerData));
            PlateMaterialSetter.Invoke(plate, SharedInstanceHolder124.Invoke(stiffenerData));
            IPolyLine3D outline = SingletonHolder1166.Invoke(SelfHolder1032.Invoke(plate));
            double centroidX = stiffenerData.CentroidCoordinate;
            double edgeX = stiffenerData.LeftEdgeExtent;
            // offset and endOffset come from the section that stiffenerData refers to. offset both
            // moves the start line and selects the outline shape below.
            double offset = SectionValueHolder.Invoke(InstanceHolder56.Invoke(stiffenerData));
            double endOffset = StaticHolder065.Invoke(InstanceHolder56.Invoke(stiffenerData));
            // Worked example: with LeftEdgeCoordinate 0 and offset 5, startY is -5, which moves
            // the start line by the offset.
            double startY = stiffenerData.LeftEdgeCoordinate - offset;
            // Worked example: with RightEdgeCoordinate 300, StaticHolder65 giving 20 and endOffset
            // 5, endY is 300 - 20 + 5 = 285.
            double endY = stiffenerData.RightEdgeCoordinate - StaticHolder65.Invoke(InstanceHolder56.Invoke(stiffenerData)) + endOffset;
            LineSegment3D endEdge, centroidEdge, startEdge, sideEdge;
            IPoint3D endCorner, startCorner, chamferEnd, sideCorner;
            double chamferWidth;
            IPoint3D chamferStart;
            double chamferHeight;
            LineSegment3D chamferEdge;
            IPoint3D sideEndPoint, endCentroidPoint, startCentroidPoint, chamferStartPoint, chamferEndPoint;
            LineSegment3D fullChamferEdge;
            // The cut-corner outlines are used only when SingletonHolder08 accepts the section and
            // TicketCache.Call returns false for ValueHolder137 at tolerance 1E-09. Otherwise the
            // plain four-sided outline in the else branch is drawn.
            if (SingletonHolder08.Invoke(InstanceHolder56.Invoke(stiffenerData)) && !TicketCache.Call(ValueHolder137.Invoke(stiffenerData), 1E-09))
            {
                // A positive offset gives a reduced chamfer or none. A zero or negative offset
                // goes to the branch that cuts the corner by the full depths.
                if (offset > 0)
                {
                    endCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, endY, 0));
                    startCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, startY, 0));
                    // This chain starts with the centroid edge and runs from the end corner back
                    // toward the start corner. The edge-side corner is then closed through
                    // sideCorner.
                    centroidEdge = InstanceHolder0935.Call(endCorner, startCorner);
                    AmberForge.Invoke(outline, centroidEdge);
                    // The chamfer survives only while offset is below RightSignedDepth. At or
                    // beyond that depth, the start edge runs straight to the left edge extent.
                    if (offset < stiffenerData.RightSignedDepth)
                    {
                        // Both chamfer legs are scaled by the same factor, 1 - offset /
                        // RightSignedDepth. Worked example: LeftSignedDepth 20, RightSignedDepth
                        // 20 and offset 5 give a factor of 0.75, so width 15 and height 15. As
                        // offset approaches the depth, the chamfer shrinks toward nothing.
                        chamferWidth = stiffenerData.LeftSignedDepth * (1 - offset / stiffenerData.RightSignedDepth);
                        chamferStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX + chamferWidth, startY, 0));
                        chamferHeight = stiffenerData.RightSignedDepth * (1 - offset / (stiffenerData.RightSignedDepth));
                        chamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY - chamferHeight, 0));
                        startEdge = InstanceHolder0935.Call(startCorner, chamferStart);
                        AmberForge.Invoke(outline, startEdge);
                        chamferEdge = InstanceHolder0935.Call(chamferStart, chamferEnd);
                        AmberForge.Invoke(outline, chamferEdge);
                    }
                    else
                    {
                        // Without a chamfer, chamferEnd is the plain corner at (edgeX, startY).
                        // This lets the shared side edge below start from it in both sub-branches.
                        chamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY, 0));
                        startEdge = InstanceHolder0935.Call(startCorner, chamferEnd);
                        AmberForge.Invoke(outline, startEdge);
                    }
                    // The side edge runs along edgeX from wherever the start side ended, up to
                    // endY. The end edge then returns to the centroid corner to close the loop.
                    sideCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, endY, 0));
                    sideEdge = InstanceHolder0935.Call(chamferEnd, sideCorner);
                    AmberForge.Invoke(outline, sideEdge);
                    endEdge = InstanceHolder0935.Call(sideCorner, endCorner);
                    AmberForge.Invoke(outline, endEdge);
                }
                else
                {
                    // With a zero or negative offset, the corner at (edgeX, startY) is cut by the
                    // whole depths. The cut runs from LeftSignedDepth along the start line to
                    // RightSignedDepth past it along the edge.
                    sideEndPoint = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, endY, 0));
                    endCentroidPoint = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, endY, 0));
                    startCentroidPoint = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, startY, 0));
                    chamferStartPoint = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX + stiffenerData.LeftSignedDepth, startY, 0));
                    chamferEndPoint = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY - stiffenerData.RightSignedDepth, 0));
                    centroidEdge = InstanceHolder0935.Call(endCentroidPoint, startCentroidPoint);
                    startEdge = InstanceHolder0935.Call(startCentroidPoint, chamferStartPoint);
                    fullChamferEdge = InstanceHolder0935.Call(chamferStartPoint, chamferEndPoint);
                    sideEdge = InstanceHolder0935.Call(chamferEndPoint, sideEndPoint);
                    endEdge = InstanceHolder0935.Call(sideEndPoint, endCentroidPoint);
                    // Segments are handed to AmberForge in loop order starting from the end edge:
                    // end, centroid, start, chamfer, side.
                    AmberForge.Invoke(outline, endEdge);
                    AmberForge.Invoke(outline, centroidEdge);
                    AmberForge.Invoke(outline, startEdge);
                    AmberForge.Invoke(outline, fullChamferEdge);
                    AmberForge.Invoke(outline, sideEdge);
                }
            }
            else
            {
                // Plain rectangle between the centroid and edge coordinates and between startY and
                // endY, drawn as end, centroid, start and side edges.
                IPoint3D rectSideEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, endY, 0));
                IPoint3D rectCentroidEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, endY, 0));
                IPoint3D rectCentroidStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, startY, 0));
                IPoint3D rectSideStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY, 0));
                endEdge = InstanceHolder0935.Call(rectSideEnd, rectCentroidEnd);
                centroidEdge = InstanceHolder0935.Call(rectCentroidEnd, rectCentroidStart);
                startEdge = InstanceHolder0935.Call(rectCentroidStart, rectSideStart);
                sideEdge = InstanceHolder0935.Call(rectSideStart, rectSideEnd);
                AmberForge.Invoke(outline, endEdge);
                AmberForge.Invoke(outline, centroidEdge);
                AmberForge.Invoke(outline, startEdge);
                AmberForge.Invoke(outline, sideEdge);
            }
            // The plate is finished and transformed before any weld is added. PlateTransformHolder
            // returns a new plate reference, and every weld and the final UpdateGeometry must use
            // that returned plate.
            SingletonHolder1342.Call(plate);
            plate = PlateTransformHolder.Invoke(AxisMarker.Invoke(SingletonHolder1168.Invoke(stiffenerData)), InstanceHolder0510.Invoke(stiffenerData), plate);
            IPlate startPlate;
            // The start edge is welded only when TicketCache.Call accepts offset at 1E-09. In that
            // case startY equals LeftEdgeCoordinate.
            if (TicketCache.Call(offset, 1E-09))
            {
                // In this method, index 0 of the neighbour list is the plate meeting the start
                // edge and index 1 the plate meeting the side edge. A null entry means no weld on
                // that edge.
                startPlate = InstanceHolder553.Invoke(stiffenerData)[0];
                if (startPlate != null)
                {
                    AddStiffenerWeld(stiffenerData, plate, startEdge, startPlate);
                }
            }
            IPlate sidePlate = InstanceHolder553.Invoke(stiffenerData)[1];
            if (sidePlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, sideEdge, sidePlate);
            }
            // Geometry is refreshed last, after the outline and welds are in place.
            PlateExtensions.UpdateGeometry(plate);
            return plate;
        }

        /// <summary>
        /// Builds a plate over the whole span between LeftEdgeCoordinate and RightEdgeCoordinate.
        /// Both corners at each end may be cut, and up to five neighbour plates are welded.
        /// </summary>
        static IPlate CreateFullStiffenerPlate(Matrix44 lcs, SectionStiffener stiffenerData)
        {
            IPlate plate = SingletonHolder0845.Call();
            StaticHolder060.Invoke(plate, InstanceHolder56.Invoke(stiffenerData));
            InstanceHolder0144.Invoke(plate, ConnectionPartType.StiffenerPlate);
            SelfHolder0032.Invoke(plate, lcs);
            SelfHolder060.Invoke(plate, InstanceHolder0369.Invoke(stiffenerData));
            PlateMaterialSetter.Invoke(plate, SharedInstanceHolder124.Invoke(stiffenerData));
            IPolyLine3D outline = SingletonHolder1166.Invoke(SelfHolder1032.Invoke(plate));
            double centroidX = stiffenerData.CentroidCoordinate;
            double edgeX = stiffenerData.LeftEdgeExtent;
            // Fixing both offsets at 0 means startY is LeftEdgeCoordinate and endY is
            // RightEdgeCoordinate exactly.
            double offset = 0;
            double endOffset = 0;
            double startY = stiffenerData.LeftEdgeCoordinate - offset;
            double endY = stiffenerData.RightEdgeCoordinate + endOffset;
            LineSegment3D endEdge, centroidEdge, startEdge, sideEdge;
            IPoint3D endChamferStart, endChamferEnd, endCentroidChamferStart, endCentroidChamferEnd, startCentroidChamferStart, startCentroidChamferEnd, startChamferStart, startChamferEnd;
            LineSegment3D endCentroidChamfer, startCentroidChamfer, startChamfer, endChamfer;
            if (SingletonHolder08.Invoke(InstanceHolder56.Invoke(stiffenerData)) && !TicketCache.Call(ValueHolder137.Invoke(stiffenerData), 1E-09))
            {
                // The end-side cuts move by +RightSignedDepth along, while the start-side cuts
                // move by -RightSignedDepth. Worked example: edgeX 0, startY 0, LeftSignedDepth 10
                // and RightSignedDepth 10 give a start-edge cut from (10, 0) to (0, -10).
                endChamferStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX + stiffenerData.LeftSignedDepth, endY, 0));
                endChamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, endY + stiffenerData.RightSignedDepth, 0));
                // At the centroid side the cut is measured back from centroidX, by subtracting
                // LeftSignedDepth, instead of forward from edgeX.
                endCentroidChamferStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX - stiffenerData.LeftSignedDepth, endY, 0));
                endCentroidChamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, endY + stiffenerData.RightSignedDepth, 0));
                startCentroidChamferStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX - stiffenerData.LeftSignedDepth, startY, 0));
                startCentroidChamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, startY - stiffenerData.RightSignedDepth, 0));
                startChamferStart = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX + stiffenerData.LeftSignedDepth, startY, 0));
                startChamferEnd = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY - stiffenerData.RightSignedDepth, 0));
                // Eight segments form one loop: end edge, end-centroid cut, centroid edge,
                // start-centroid cut, start edge, start-edge cut, side edge, end-edge cut.
                endEdge = InstanceHolder0935.Call(endChamferStart, endCentroidChamferStart);
                endCentroidChamfer = InstanceHolder0935.Call(endCentroidChamferStart, endCentroidChamferEnd);
                centroidEdge = InstanceHolder0935.Call(endCentroidChamferEnd, startCentroidChamferEnd);
                startCentroidChamfer = InstanceHolder0935.Call(startCentroidChamferEnd, startCentroidChamferStart);
                startEdge = InstanceHolder0935.Call(startCentroidChamferStart, startChamferStart);
                startChamfer = InstanceHolder0935.Call(startChamferStart, startChamferEnd);
                sideEdge = InstanceHolder0935.Call(startChamferEnd, endChamferEnd);
                endChamfer = InstanceHolder0935.Call(endChamferEnd, endChamferStart);
                AmberForge.Invoke(outline, endEdge);
                AmberForge.Invoke(outline, endCentroidChamfer);
                AmberForge.Invoke(outline, centroidEdge);
                AmberForge.Invoke(outline, startCentroidChamfer);
                AmberForge.Invoke(outline, startEdge);
                AmberForge.Invoke(outline, startChamfer);
                AmberForge.Invoke(outline, sideEdge);
                AmberForge.Invoke(outline, endChamfer);
            }
            else
            {
                // Without chamfers the outline is the same rectangle as in the corner method, but
                // with unshifted start and end lines.
                IPoint3D sideEndCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, endY, 0));
                IPoint3D centroidEndCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, endY, 0));
                IPoint3D centroidStartCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(centroidX, startY, 0));
                IPoint3D sideStartCorner = SingletonHolder0405.Invoke(lcs, SingletonHolder0556.Call(edgeX, startY, 0));
                endEdge = InstanceHolder0935.Call(sideEndCorner, centroidEndCorner);
                centroidEdge = InstanceHolder0935.Call(centroidEndCorner, centroidStartCorner);
                startEdge = InstanceHolder0935.Call(centroidStartCorner, sideStartCorner);
                sideEdge = InstanceHolder0935.Call(sideStartCorner, sideEndCorner);
                AmberForge.Invoke(outline, endEdge);
                AmberForge.Invoke(outline, centroidEdge);
                AmberForge.Invoke(outline, startEdge);
                AmberForge.Invoke(outline, sideEdge);
            }
            SingletonHolder1342.Call(plate);
            plate = PlateTransformHolder.Invoke(AxisMarker.Invoke(SingletonHolder1168.Invoke(stiffenerData)), InstanceHolder0510.Invoke(stiffenerData), plate);
            // Here index 0 is welded to the end edge, index 1 to the side edge and index 2 to the
            // start edge. Indices 3 and 4 are both welded to the centroid edge, so two neighbour
            // plates can meet it.
            IPlate endPlate = InstanceHolder553.Invoke(stiffenerData)[0];
            if (endPlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, endEdge, endPlate);
            }
            IPlate sidePlate = InstanceHolder553.Invoke(stiffenerData)[1];
            if (sidePlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, sideEdge, sidePlate);
            }
            IPlate startPlate = InstanceHolder553.Invoke(stiffenerData)[2];
            if (startPlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, startEdge, startPlate);
            }
            IPlate centroidPlate = InstanceHolder553.Invoke(stiffenerData)[3];
            if (centroidPlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, centroidEdge, centroidPlate);
            }
            IPlate secondCentroidPlate = InstanceHolder553.Invoke(stiffenerData)[4];
            if (secondCentroidPlate != null)
            {
                AddStiffenerWeld(stiffenerData, plate, centroidEdge, secondCentroidPlate);
            }
            // Geometry is refreshed after all welds, on the transformed plate returned by
            // PlateTransformHolder.
            PlateExtensions.UpdateGeometry(plate);
            return plate;
        }
    }
}
