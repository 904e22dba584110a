/*
 * Builds one worksheet that checks the balance between support reactions and applied loads for the
 * result case selected by resultCase, using the first entry of nonLinearResults. It lists the
 * reactions node by node, each with its moment about the origin, and totals them. It then lists
 * the first load case's nodal loads, scaled by that case's multiplier, in the same columns and
 * totals those. A last block adds the two totals column by column and reports the relative gap
 * between the in-plane resultant sizes of reactions and loads. The running row index idx carries
 * the layout from block to block, so the blocks must be written in this order.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using CI.Geometry3D;
    using CI.Math;
    using SyneLin.DRDesign;
    using SyneLin.WsBasicTypes;
    using Singletons;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Rows go in this order: title, header, one row per reaction node, a reaction total, a
        /// multiplier caption, a header, one row per loaded node, a load total, then a two-row
        /// comparison block in columns 2 to 6.
        /// </summary>
        private void FillResultSheet(SheetAccessor sheet, IEnumerable<Support> supports, IEnumerable<LoadImpulse2D> impulses)
        {
            sheet.Name = ResourceStringTable.ReadString(6374);
            int idx = 1;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(6425);
            idx++;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(2449);
            sheet.Lines[idx, 2].Text = ResourceStringTable.ReadString(3996);
            sheet.Lines[idx, 3].Text = ResourceStringTable.ReadString(3999);
            sheet.Lines[idx, 4].Text = ResourceStringTable.ReadString(6442);
            sheet.Lines[idx, 5].Text = ResourceStringTable.ReadString(6453);
            // A default Point is (0,0), so every moment is taken about the origin. Reactions and
            // loads share this reference point, so their moment totals can be compared.
            Point point = new Point();
            double sumX = 0.0;
            double sumY = 0.0;
            double sumZ = 0.0;
            double sumMoment = 0.0;
            foreach (Support support in supports)
            {
                if (support is PointSupport2D)
                {
                    // A point support is queried only at index 0. A null result means the support
                    // adds no rows and nothing to the sums.
                    IEnumerable<ResultNode> enumerable = SelectNode(nonLinearResults[0], support, 0, resultCase);
                    if (enumerable == null)
                    {
                        continue;
                    }
                    using (IEnumerator<ResultNode> enumerator = enumerable.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            ResultNode node = enumerator.Current;
                            idx++;
                            sheet.Lines[idx, 1].Value = node.NodeId;
                            sheet.Lines[idx, 2].Value = node.GetDoFValue(0);
                            sheet.Lines[idx, 3].Value = node.GetDoFValue(1);
                            sheet.Lines[idx, 4].Value = node.GetDoFValue(5);
                            sumX += node.GetDoFValue(0);
                            sumY += node.GetDoFValue(1);
                            sumZ += node.GetDoFValue(5);
                            IPoint3D nodePoint = nonLinearResults[0].SolverModel.GetNodeByID(node.NodeId).ToIPoint3D();
                            double dx = nodePoint.X - point.X;
                            double dy = nodePoint.Y - point.Y;
                            // Column 5 holds the node's own moment plus the moment of its forces
                            // about the origin. For a node at (2,3) with Fx=10, Fy=5 and Mz=1,
                            // forceMoment = 5*2 - 10*3 = -20, so the cell gets -19.
                            double forceMoment = (node.GetDoFValue(1) * dx) - (node.GetDoFValue(0) * dy);
                            sumMoment += node.GetDoFValue(5);
                            sumMoment += forceMoment;
                            sheet.Lines[idx, 5].Value = node.GetDoFValue(5) + forceMoment;
                        }
                        // This continue skips the line-support branch. A support that is neither
                        // PointSupport2D nor LineSupport2D writes no rows.
                        continue;
                    }
                }
                if (support is LineSupport2D)
                {
                    int transaction = 0;
                    // The index passed to SelectNode rises 0, 1, 2, and so on. The loop ends only
                    // when SelectNode returns null for the next index.
                    while (true)
                    {
                        IEnumerable<ResultNode> enumerable2 = SelectNode(nonLinearResults[0], support, transaction, resultCase);
                        if (enumerable2 == null)
                        {
                            break;
                        }
                        using (IEnumerator<ResultNode> enumerator = enumerable2.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                ResultNode node = enumerator.Current;
                                idx++;
                                sheet.Lines[idx, 1].Value = node.NodeId;
                                sheet.Lines[idx, 2].Value = node.GetDoFValue(0);
                                sheet.Lines[idx, 3].Value = node.GetDoFValue(1);
                                sheet.Lines[idx, 4].Value = node.GetDoFValue(5);
                                sumX += node.GetDoFValue(0);
                                sumY += node.GetDoFValue(1);
                                sumZ += node.GetDoFValue(5);
                                IPoint3D nodeByID = nonLinearResults[0].SolverModel.GetNodeByID(node.NodeId).ToIPoint3D();
                                double dx = nodeByID.X - point.X;
                                double dy = nodeByID.Y - point.Y;
                                // This uses the same lever-arm formula as the point-support
                                // branch, so both kinds add to sumMoment on the same basis.
                                double forceMoment = (node.GetDoFValue(1) * dx) - (node.GetDoFValue(0) * dy);
                                sumMoment += node.GetDoFValue(5);
                                sumMoment += forceMoment;
                                sheet.Lines[idx, 5].Value = node.GetDoFValue(5) + forceMoment;
                            }
                        }
                        transaction++;
                    }
                }
            }
            idx++;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(6468);
            sheet.Lines[idx, 2].Value = sumX;
            sheet.Lines[idx, 3].Value = sumY;
            sheet.Lines[idx, 4].Value = sumZ;
            sheet.Lines[idx, 5].Value = sumMoment;
            idx += 2;
            // ElementAt picks the multiplier for resultCase, so resultCase must be a valid index
            // into that sequence.
            float loadMultiplier = nonLinearResults[0].ForceCoordinateSystemMultiplier.ElementAt<float>(resultCase);
            // The caption shows the multiplier times 100, e.g. 0.85 is shown as 85.
            sheet.Lines[idx, 1].Text = string.Format(ResourceStringTable.ReadString(6479), loadMultiplier * 100.0);
            idx++;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(2449);
            sheet.Lines[idx, 2].Text = ResourceStringTable.ReadString(3996);
            sheet.Lines[idx, 3].Text = ResourceStringTable.ReadString(3999);
            sheet.Lines[idx, 4].Text = ResourceStringTable.ReadString(6442);
            sheet.Lines[idx, 5].Text = ResourceStringTable.ReadString(6453);
            double loadSumX = 0.0;
            double loadSumY = 0.0;
            double loadSumZ = 0.0;
            double loadSumMoment = 0.0;
            // Only the first load case is read. With no load case, this block has just its header,
            // and its totals row shows zeros.
            ISolverLoadCase firstLoadCase = nonLinearResults[0].SolverModel.LoadCases.FirstOrDefault();
            if (firstLoadCase != null)
            {
                SolverLoadCase @case = firstLoadCase as SolverLoadCase;
                List<int> list = @case.Forces.Select<ForceInNode, int>(f => f.NodeId).ToList<int>();
                // Node ids from forces come first. Moment node ids that are not already in the
                // list are added after them, and Except also collapses repeats among those moment
                // ids.
                list = list.Concat(@case.Moments.Select<MomentInNode, int>(m => m.NodeId).Except<int>(list)).ToList<int>();
                foreach (int nodeNumber in list)
                {
                    IEnumerator<ForceInNode> enumerator2;
                    IEnumerator<MomentInNode> enumerator3;
                    double forceX = 0.0;
                    double forceY = 0.0;
                    double momentZ = 0.0;
                    using (enumerator2 = @case.Forces.Where<ForceInNode>(f => f.NodeId == nodeNumber).GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ForceInNode force = enumerator2.Current;
                            // Load values are multiplied by loadMultiplier here. The reaction
                            // values above are taken as stored in the results, without this
                            // scaling.
                            forceX += force.X * loadMultiplier;
                            forceY += force.Y * loadMultiplier;
                        }
                    }
                    using (enumerator3 = @case.Moments.Where<MomentInNode>(m => m.NodeId == nodeNumber).GetEnumerator())
                    {
                        while (enumerator3.MoveNext())
                        {
                            MomentInNode moment = enumerator3.Current;
                            momentZ += moment.Z * loadMultiplier;
                        }
                    }
                    idx++;
                    sheet.Lines[idx, 1].Value = nodeNumber;
                    sheet.Lines[idx, 2].Value = forceX;
                    sheet.Lines[idx, 3].Value = forceY;
                    sheet.Lines[idx, 4].Value = momentZ;
                    loadSumX += forceX;
                    loadSumY += forceY;
                    loadSumZ += momentZ;
                    IPoint3D sp = nonLinearResults[0].SolverModel.GetNodeByID(nodeNumber).ToIPoint3D();
                    double dx = sp.X - point.X;
                    double dy = sp.Y - point.Y;
                    // This uses the same moment about the origin as for reactions, e.g. a load
                    // Fx=0, Fy=-4 at (5,0) gives -20.
                    double loadMoment = (forceY * dx) - (forceX * dy);
                    loadSumMoment += momentZ;
                    loadSumMoment += loadMoment;
                    sheet.Lines[idx, 5].Value = momentZ + loadMoment;
                }
            }
            idx++;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(6468);
            sheet.Lines[idx, 2].Value = loadSumX;
            sheet.Lines[idx, 3].Value = loadSumY;
            sheet.Lines[idx, 4].Value = loadSumZ;
            sheet.Lines[idx, 5].Value = loadSumMoment;
            idx += 2;
            sheet.Lines[idx, 1].Text = ResourceStringTable.ReadString(6526);
            idx++;
            sheet.Lines[idx, 2].Text = ResourceStringTable.ReadString(4081);
            sheet.Lines[idx, 3].Text = ResourceStringTable.ReadString(4092);
            sheet.Lines[idx, 4].Text = ResourceStringTable.ReadString(6621);
            sheet.Lines[idx, 5].Text = ResourceStringTable.ReadString(6640);
            sheet.Lines[idx, 6].Text = ResourceStringTable.ReadString(6663);
            idx++;
            // Each cell adds a reaction total to the matching load total. These sums come out near
            // zero when the reactions balance the scaled loads.
            sheet.Lines[idx, 2].Value = sumX + loadSumX;
            sheet.Lines[idx, 3].Value = sumY + loadSumY;
            sheet.Lines[idx, 4].Value = sumZ + loadSumZ;
            sheet.Lines[idx, 5].Value = sumMoment + loadSumMoment;
            // This is the size of the reaction resultant minus the size of the load resultant. For
            // reactions (-3,-4) and loads (3,4), both sizes are 5, so the difference is 0.
            double difference = Math.Sqrt((sumX * sumX) + (sumY * sumY)) - Math.Sqrt((loadSumX * loadSumX) + (loadSumY * loadSumY));
            double rR = Math.Sqrt((loadSumX * loadSumX) + (loadSumY * loadSumY));
            // The ratio is computed only when DoubleOp.AreEqual finds rR not equal to 1E-09.
            // Otherwise the cell gets 0 if the difference also compares equal to 1E-09, and a text
            // string if it does not.
            if (DoubleOp.AreEqual(rR, 1E-09))
            {
                if (DoubleOp.AreEqual(difference, 1E-09))
                {
                    sheet.Lines[idx, 6].Value = 0.0;
                }
                else
                {
                    sheet.Lines[idx, 6].Text = ResourceStringTable.ReadString(6674);
                }
            }
            else
            {
                // This writes the relative gap between the two resultants. For a reaction size of
                // 5.1 and a load size of 5, it is 0.1 / 5 = 0.02.
                sheet.Lines[idx, 6].Value = difference / rR;
            }
        }
    }
}
