using System;
using System.Collections.Generic;
using System.Windows;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Helper method to calculate the average concrete factor over the rebar rows intersecting cut line.
        /// </summary>
        /// <param name="angleVertexNode">vertex node</param>
        /// <param name="node_A">node A</param>
        /// <param name="node_B">node B</param>
        /// <param name="intersectedMesh">builder that measures the cut</param>
        /// <param name="directionOfConcreting">direction of concreting</param>
        /// <param name="memberType">orientation of member</param>
        /// <param name="cogZs">coordinates of cogs of rebar rows</param>
        /// <param name="concreteLeverArm">material diagram of concrete</param>
        /// <returns>average factor over the rebar rows</returns>
        private double CalculateAverageConcreteFactor(AnalysisModel.Node angleVertexNode, AnalysisModel.Node node_A, AnalysisModel.Node node_B, LaneBuilder intersectedMesh,
            DirectionOfConcreting directionOfConcreting, MemberPart2D memberType, List<double> cogZs, IMaterialDiagramConcrete concreteLeverArm)
        {
            // The vertex x is shifted by the offset from B to A, while y = node_B.y + (node_A.y -
            // node_B.y) reduces to node_A.y.
            System.Windows.Point vertex = new System.Windows.Point(angleVertexNode.coord.x + (node_A.coord.x - node_B.coord.x), node_B.coord.y + (node_A.coord.y - node_B.coord.y));

            // Holds the running sum of factors before averaging; without a diagram each row adds
            // 1, so the result is exactly 1.
            double numberOfRebarRows = 0;
            // y - cog of concrete member ("generalized model" part)
            double max = intersectedMesh.MeasureSpacing(vertex, memberType, out double y);

            // z - cog of concrete member in longitudinal dimension
            double concreteMemberCoordZ = 0;
            // use for slab element
            if(directionOfConcreting == DirectionOfConcreting.DOCpCy || directionOfConcreting == DirectionOfConcreting.DOCmCy)
            {
                Vector unitVector = ConvertPointToVector(new System.Windows.Point(node_A.coord.x, node_A.coord.y), new System.Windows.Point(node_B.coord.x, angleVertexNode.coord.y));
                // The absolute dot product with (1, 0) keeps only the x magnitude; for Leftwards
                // and Rightwards z stays 0.
                concreteMemberCoordZ = Math.Abs(Vector.Multiply(new Vector(1, 0), unitVector));
            }

            // Rotate from the bottom or top
            if (directionOfConcreting == DirectionOfConcreting.DOCpCy || directionOfConcreting == DirectionOfConcreting.DOCpCx)
            {
                // Measures from the opposite face, e.g. y = 0.3 and max = 0.1 give 0.2.
                max = y - max;
            }

            foreach (var item in cogZs)
            {
                double diff = max;
                // because if item is + (above cog of concrete member), distance have to by negative, if it is - (below cog of concrete member), distance have to be positive
                if (directionOfConcreting == DirectionOfConcreting.DOCmCy || directionOfConcreting == DirectionOfConcreting.DOCmCx)
                {
                    // E.g. max = 0.2 and item = 0.05 give 0.25 here, 0.15 below.
                    diff += item;
                }
                else
                {
                    diff -= item;
                }

                if (concreteLeverArm != null) { numberOfRebarRows += concreteLeverArm.JMoment(y, diff, concreteMemberCoordZ); }
                else { numberOfRebarRows = numberOfRebarRows + 1; }
            }

            // An empty cogZs gives 0/0, which is NaN.
            numberOfRebarRows /= cogZs.Count;
            return numberOfRebarRows;
        }
    }
}
