/*
 * Turns a stirrup definition into placed 3D stirrup geometry along its parent element: the two
 * single-index methods return one instance, and the list method returns every instance it accepts.
 * Each method first builds the offset stirrup outline through Get3DSpanStirrup. When no repeat
 * spacing is defined, it places that outline once, using the first local system found for spacing
 * 0. Otherwise it gets spacings along the parent, expands them into nested pattern, repeat and
 * position lists of local systems and spacings, translates the outline by the pattern's repeat
 * vector and moves it into each local system. An instance is kept only when
 * RemoveStirrupInSpaceExtrude accepts its spacing plus edge offset against the existing parts.
 * offsideValueSum is handed by ref to Get3DSpanStirrup, so calls that share one variable share its
 * running value.
 */
using System.Collections.Generic;
using System;
using CI.Geometry3D;
using CI.Geometry2D;
using System.Linq;
using GALVENO.StructModel.Structure;
using CI.DataModel.Structure;
using CI.ServiceTypes.Structure;
using GALVENO.StructModel;
using GALVENO.StructModel.Serializers;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        #region Public Methods

        /// <summary>
        /// Returns the one instance whose position in the flattened pattern, repeat and position
        /// order equals stirrupListIndex. It returns null for a null stirrup, a missing shape line,
        /// a failed outline, flat lists of different length, an index out of range, or an instance
        /// the space check rejects.
        /// </summary>
        public static IRebarStirrupGeometry ConvertSpanRebarStirrupToRebarStirrupGeometry(IRebarStirrups stirrup, int stirrupListIndex, bool offsideSamePoints, ref double offsideValueSum, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern, bool addHooks, bool addBend, double radiusBendAll, double arcStepAngleBendDeg)
        {
            if (stirrup == null)
                return null;

            //shape line
            IRebarPolyLine3D lineShp = stirrup?.Shape?.Line;
            //parent element
            IRebarParentElementBase parenetElement = stirrup?.ParentElement;
            // A missing Shape and a missing Line both end here with null, before any geometry work
            // starts.
            if (lineShp == null)
                return null;
            //edge offeset
            double edgeOffset = 0;
            // Without a parent the edge offset stays 0, and parenetElement is still passed on as
            // null to the matrix lookups below.
            if (parenetElement != null)
                edgeOffset = parenetElement.EdgeOffset;

            // The offset outline is built once, and every instance below is this same outline
            // translated and transformed. The diameter and the Fi2Pi reduction therefore apply to
            // all copies alike, and offsideValueSum may change here through ref.
            IPolyLine3D lineShpOffset = Get3DSpanStirrup(stirrup?.Shape, offsideSamePoints, stirrup.NominalDiameter, stirrup.ReductionForFi2Pi, ref offsideValueSum, stepAngleDeg, addHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
            if (lineShpOffset == null)
                return null;

            #region COPY REBAR TO OTHER BEAMS

            // With no repeat spacing there is exactly one instance, placed at spacing 0. The
            // existing parts pattern is not consulted, so no space check can drop it.
            if (stirrup.RepeatSpacing == null || stirrup.RepeatSpacing.Count == 0) //there are not defined repeating space
            {
                var spItems = new List<double>();
                spItems.Add(0d);

                List<List<LCSysAtPath>> matriciesFirst = null;
                List<List<double>> spacingsFirst = null;
                // The one-item spacing list {0} asks for the local system at the start of the
                // parent, and only the first matrix of the first list is used.
                FindMatrixForRebar(spItems, parenetElement, edgeOffset, out matriciesFirst, out spacingsFirst); //first matrix and spacing

                IPolyLine3D baseEdge = null; //[0] topEdge
                if (stirrup?.Shape?.Line != null)
                {
                    baseEdge = Flatten3D.Flatten(stirrup.Shape.Line);
                }

                // The null-conditional chain turns a null result list or a null entry into a null
                // matrix, which is passed on to To3D.
                IMatrix44 lcsAtPath = matriciesFirst?[0]?[0]?.GetLCSysAtPath();

                // This branch passes the flattened shape line as the first argument, while the
                // repeated branch passes the translated outline there.
                var geometry = ConvertMatrixBackTo3D.To3D(baseEdge, lineShpOffset, 0, lcsAtPath);
                return geometry;
            }
            #endregion
            //flatten
            List<IRebarPoint3D> positions;
            List<double> spacings;
            // The spacings found here at the given angle step are handed to CoordianteSystemShift.
            // It returns, for each RepeatSpacing entry, a list of repeats, and each repeat is a
            // list of local systems with matching spacings.
            FindMatrixForRebar(parenetElement, stepAngleDeg, out positions, out spacings);
            List<List<List<LCSysAtPath>>> matricies;
            List<List<List<double>>> spacingNamtricies;
            CoordianteSystemShift.FindMatrixForRebar(stirrup.RepeatSpacing, parenetElement, spacings, out matricies, out spacingNamtricies);

            IList<IRebarPatternBase> existingPartsTotalPattern;
            // The existing parts are expanded with the edge offset once, before any instance is
            // tested.
            ConvertResultToPattern.GetTotalRebarPartsList(existingPartsPattern, edgeOffset, out existingPartsTotalPattern);

            // SelectMany keeps the nesting order, so the flat index runs through all of pattern 0
            // first. For example, if pattern 0 holds one repeat of 3 positions and pattern 1 holds
            // two repeats of 2, flat index 4 is pattern 1, repeat 0, position 1.
            List<LCSysAtPath> matriciesFlatten = matricies.SelectMany(e1 => e1.SelectMany(e2 => e2)).ToList();
            List<double> spacingMatriciesFlatten = spacingNamtricies.SelectMany(e1 => e1.SelectMany(e2 => e2)).ToList();
            // Both flat lists are read with the same index, so on a length mismatch the method
            // returns null instead of pairing a system with the wrong spacing.
            if (matriciesFlatten.Count == spacingMatriciesFlatten.Count)
            {
                // The repeat vector comes from RepeatSpacing at the index GetPatternIndex derives
                // from the nested lists and stirrupListIndex.
                int vectorIndex = GetPatternIndex(matricies, stirrupListIndex);
                Vector3D vec = stirrup.RepeatSpacing[vectorIndex].Vector;

                // Translating before Transform means the repeat vector acts in the outline's own
                // coordinates, not in the parent's local system.
                IPolyLine3D lineWithPoints = lineShpOffset.Translate(vec);
                // The counts are equal here, so this bound test and the next one pass or fail
                // together.
                if (stirrupListIndex < spacingMatriciesFlatten.Count)
                {
                    if (stirrupListIndex < matriciesFlatten.Count)
                    {
                        LCSysAtPath lcsAtPath1 = matriciesFlatten[stirrupListIndex];
                        double spacing = spacingMatriciesFlatten[stirrupListIndex];
                        IMatrix44 matrixTransform = lcsAtPath1.GetLCSysAtPath();

                        var spacingFlatten = spacing;
                        // The parent's edge offset is added to the spacing before the overlap
                        // test, so the test works on the same positions as the total parts list
                        // built with that same edge offset; with no parent the offset is 0 and
                        // spacingReal equals the spacing.
                        var spacingReal = spacingFlatten + edgeOffset;
                        var isInSpace = ConvertResultToPattern.RemoveStirrupInSpaceExtrude(existingPartsTotalPattern, spacingReal);
                        if (isInSpace)
                        {
                            IPolyLine3D lineShpOffset1 = lineWithPoints.Transform(matrixTransform);
                            // To3D receives the translated outline, its transformed copy, the
                            // spacing without the edge offset, and the matrix.
                            return ConvertMatrixBackTo3D.To3D(lineWithPoints, lineShpOffset1, spacing, matrixTransform);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the same steps as ConvertSpanRebarStirrupToRebarStirrupGeometry, but the outline
        /// comes from the separate shape argument. Diameter, Fi2Pi reduction, parent and repeat
        /// spacing still come from stirrup, and a null shape or shape line returns null.
        /// </summary>
        public static IRebarStirrupGeometry ConvertSpanShapeStirrupToStirrupGeometry(IRebarStirrups stirrup, IRebarShape shape, int stirrupListIndex,  bool offsideSamePoints, ref double offsideValueSum, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern, bool addHooks, bool addBend, double radiusBendAll, double arcStepAngleBendDeg)
        {
            if (stirrup == null)
                return null;
            //shape line
            IRebarPolyLine3D lineShp = shape?.Line;
            //parent element
            IRebarParentElementBase parenetElement = stirrup?.ParentElement;

            if (lineShp == null)
                return null;
            //edge offeset
            double edgeOffset = 0;
            if (parenetElement != null)
                edgeOffset = parenetElement.EdgeOffset;


            // offsideValueSum is passed through by ref, so the caller sees any change
            // Get3DSpanStirrup makes to it.
            IPolyLine3D lineShpOffset = Get3DSpanStirrup(shape, offsideSamePoints, stirrup.NominalDiameter, stirrup.ReductionForFi2Pi, ref offsideValueSum, stepAngleDeg, addHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
            if (lineShpOffset == null)
                return null;

            #region COPY REBAR TO OTHER BEAMS

            if (stirrup.RepeatSpacing == null || stirrup.RepeatSpacing.Count == 0) //there are not defined repeating space
            {
                var spItems = new List<double>();
                spItems.Add(0d);

                List<List<LCSysAtPath>> matriciesFirst = null;
                List<List<double>> spacingsFirst = null;
                FindMatrixForRebar(spItems, parenetElement, edgeOffset, out matriciesFirst, out spacingsFirst); //first matrix and spacing

                IPolyLine3D baseEdge = null; //[0] topEdge
                // lineShp was already checked non-null, so shape is non-null here and baseEdge is
                // always set in this branch.
                if (shape != null)
                {
                    baseEdge = Flatten3D.Flatten(shape?.Line);
                }

                IMatrix44 lcsAtPath = matriciesFirst?[0]?[0]?.GetLCSysAtPath();

                var geometry = ConvertMatrixBackTo3D.To3D(baseEdge, lineShpOffset, 0, lcsAtPath);
                return geometry;
            }
            #endregion
            //flatten

            List<IRebarPoint3D> positions;
            List<double> spacings;
            FindMatrixForRebar(parenetElement, stepAngleDeg, out positions, out spacings);
            List<List<List<LCSysAtPath>>> matricies;
            List<List<List<double>>> spacingNamtricies;
            CoordianteSystemShift.FindMatrixForRebar(stirrup.RepeatSpacing, parenetElement, spacings, out matricies, out spacingNamtricies);

            IList<IRebarPatternBase> existingPartsTotalPattern;
            ConvertResultToPattern.GetTotalRebarPartsList(existingPartsPattern, edgeOffset, out existingPartsTotalPattern);

            // The order matches the other single-index method; the inner ToList copies each
            // pattern's items without reordering them.
            List<LCSysAtPath> matriciesFlatten = matricies.SelectMany(pattern => pattern.SelectMany(x => x).ToList()).ToList();
            List<double> spacingMatriciesFlatten = spacingNamtricies.SelectMany(pattern => pattern.SelectMany(x => x).ToList()).ToList();

            if (matriciesFlatten.Count == spacingMatriciesFlatten.Count)
            {
                // This pattern lookup and the flat index must refer to the same nesting that the
                // list method walks, or the vector and the local system would come from different
                // patterns.
                int vectorIndex = GetPatternIndex(matricies, stirrupListIndex);
                Vector3D vec = stirrup.RepeatSpacing[vectorIndex].Vector;

                IPolyLine3D lineWithPoints = lineShpOffset.Translate(vec);
                if (stirrupListIndex < spacingMatriciesFlatten.Count)
                {
                    if (stirrupListIndex < matriciesFlatten.Count)
                    {
                        LCSysAtPath lcsAtPath1 = matriciesFlatten[stirrupListIndex];
                        double spacing = spacingMatriciesFlatten[stirrupListIndex];
                        IMatrix44 matrixTransform = lcsAtPath1.GetLCSysAtPath();

                        var spacingFlatten = spacing;
                        var spacingReal = spacingFlatten + edgeOffset;
                        var isInSpace = ConvertResultToPattern.RemoveStirrupInSpaceExtrude(existingPartsTotalPattern, spacingReal);
                        if (isInSpace)
                        {
                            IPolyLine3D lineShpOffset1 = lineWithPoints.Transform(matrixTransform);
                            // Only the one instance at stirrupListIndex is considered, so a
                            // rejected instance gives null rather than the next accepted one.
                            return ConvertMatrixBackTo3D.To3D(lineWithPoints, lineShpOffset1, spacing, matrixTransform);
                        }
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Fills rebarStirrupsOut, which is always a new list and stays empty on null input, a
        /// missing shape line or a failed outline. Accepted instances are appended in pattern,
        /// repeat and position order with rejected ones skipped, so an item's place in the output
        /// need not equal the flat index the single-index methods use.
        /// </summary>
        public static void ConvertRebarSturrupsToRebarStirrupGeometry(IRebarStirrups rebarStirrups, bool offsideSamePoints, ref double offsideValueSum, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern, bool addHooks, bool addBend, double radiusBendAll, double arcStepAngleBendDeg, out List<IRebarStirrupGeometry> rebarStirrupsOut)
        {
            rebarStirrupsOut = new List<IRebarStirrupGeometry>();
            if (rebarStirrups == null)
                return ;
            //shape line
            IRebarPolyLine3D lineShp = rebarStirrups?.Shape?.Line;
            //parent element
            IRebarParentElementBase parenetElement = rebarStirrups?.ParentElement;

            if (lineShp == null)
                return;
            //edge offeset
            double edgeOffset = 0;
            if (parenetElement != null)
                edgeOffset = parenetElement.EdgeOffset;


            // This is the same outline step as the single-index methods, so one shared
            // offsideValueSum advances the same way here.
            IPolyLine3D lineShpOffset = Get3DSpanStirrup(rebarStirrups?.Shape, offsideSamePoints, rebarStirrups.NominalDiameter, rebarStirrups.ReductionForFi2Pi, ref offsideValueSum, stepAngleDeg, addHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
            if (lineShpOffset == null)
                return;

            #region COPY REBAR TO OTHER BEAMS

            // Without repeat spacing the output holds exactly one item, placed at spacing 0 with
            // no space check.
            if (rebarStirrups.RepeatSpacing == null || rebarStirrups.RepeatSpacing.Count == 0) //there are not defined repeating space
            {
                var spItems = new List<double>();
                spItems.Add(0d);

                List<List<LCSysAtPath>> matriciesFirst = null;
                List<List<double>> spacingsFirst = null;
                FindMatrixForRebar(spItems, parenetElement, edgeOffset, out matriciesFirst, out spacingsFirst); //first matrix and spacing

                IPolyLine3D baseEdge = null; //[0] topEdge
                if (rebarStirrups?.Shape?.Line != null)
                {
                    baseEdge = Flatten3D.Flatten(rebarStirrups?.Shape?.Line);
                }

                IMatrix44 lcsAtPath = matriciesFirst?[0]?[0]?.GetLCSysAtPath();

                rebarStirrupsOut.Add(ConvertMatrixBackTo3D.To3D(baseEdge, lineShpOffset, 0, lcsAtPath));
                return;
            }
            #endregion
            //flatten

            List<IRebarPoint3D> positions;
            List<double> spacings;
            FindMatrixForRebar(parenetElement, stepAngleDeg, out positions, out spacings);
            List<List<List<LCSysAtPath>>> matricies;
            List<List<List<double>>> spacingNamtricies;
            CoordianteSystemShift.FindMatrixForRebar(rebarStirrups.RepeatSpacing, parenetElement, spacings, out matricies, out spacingNamtricies);

            IList<IRebarPatternBase> existingPartsTotalPattern;
            ConvertResultToPattern.GetTotalRebarPartsList(existingPartsPattern, edgeOffset, out existingPartsTotalPattern);

            // spacingNamtricies and RepeatSpacing are indexed by the same pattern and repeat
            // indices as matricies, with no count check. Both nested lists must therefore have the
            // same shape, and RepeatSpacing needs at least as many entries as there are patterns.
            for (int stirrupPatternIndex = 0;  stirrupPatternIndex < matricies.Count; stirrupPatternIndex++)
            {
                List<List<LCSysAtPath>> matriciesPattern = matricies[stirrupPatternIndex];
                List<List<double>> spacingMatriciesPattern = spacingNamtricies[stirrupPatternIndex];

                Vector3D vec = rebarStirrups.RepeatSpacing[stirrupPatternIndex].Vector;

                // One translated outline per pattern is reused for every repeat and position in
                // that pattern.
                IPolyLine3D lineWithPoints = lineShpOffset.Translate(vec);
                for (int stirrupRepeatIndex = 0; stirrupRepeatIndex < matriciesPattern.Count; stirrupRepeatIndex++)
                {
                    List<LCSysAtPath> matriciesRepeat = matriciesPattern[stirrupRepeatIndex];
                    List<double> spacingMatriciesRepeat = spacingMatriciesPattern[stirrupRepeatIndex];
                    for (int i = 0; i < matriciesRepeat.Count; i++)
                    {

                        IMatrix44 matrixTransform = matriciesRepeat[i].GetLCSysAtPath();
                        double spacing = spacingMatriciesRepeat[i];

                        var spacingFlatten = spacing;
                        var spacingReal = spacingFlatten + edgeOffset;
                        // Each position is tested against the total parts list built once above,
                        // using its spacing shifted by the edge offset. For example, spacing 0.3
                        // with offset 0.05 is tested at 0.35.
                        var isInSpace = ConvertResultToPattern.RemoveStirrupInSpaceExtrude(existingPartsTotalPattern, spacingReal);
                        if (isInSpace)
                        {
                            IPolyLine3D lineShpOffset1 = lineWithPoints.Transform(matrixTransform);

                            // The stored geometry keeps the unshifted spacing, 0.3 in that
                            // example, not the tested 0.35.
                            rebarStirrupsOut.Add(ConvertMatrixBackTo3D.To3D(lineWithPoints, lineShpOffset1, spacing, matrixTransform));
                        }

                    }
                }
            }
        }


        #endregion


    }

}
