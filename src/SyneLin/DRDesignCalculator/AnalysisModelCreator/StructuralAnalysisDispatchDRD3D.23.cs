/*
 * Turns points along a line into nodal forces and builds covering wall elements for the analysis
 * model. ComputeNodeForces takes one node and the vectors on either side of it, and builds short
 * weighted segment pairs around that node. It then passes those pairs to the
 * FreeLoadForceCalculator. CreateWallElement creates a four-node plane element and gets an
 * effective width from ComputeConcreteResultant. It uses that width to resolve the element's
 * material index before adding the element to analysisModel.FemElementsPlane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.Strings;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Item2 at partIndex gives the direction and length on the node's own side. For an
        /// interior index, the entry at partIndex+1 gives the other side.
        /// </summary>
        IList<ForceInNode> ComputeNodeForces(FreeLoadForceCalculator nodalSolver, IList<Tuple<Node, Vector3D>> points, int partIndex)
        {
            Node workNode = points[partIndex].Item1;
            double lenPositive;
            Vector3D forceDirection;
            double lenNeg;
            double weight;
            IList<FreeLoadForceCalculator.PointPairValue> resultForce;
            #region Compute postive part
            Vector3D helpVec = points[partIndex].Item2;
            lenPositive = helpVec.Magnitude;
            forceDirection = helpVec.Normalize;
            lenNeg = 0;
            //is neither first nor last part
            if (partIndex != 0)
            {
                if (partIndex != points.Count - 1)
                {
                    helpVec = points[partIndex + 1].Item2;
                    lenNeg = helpVec.Magnitude;
                }
            }
            // Halving gives each side a half-segment stretch, so vectors of length 4 and 6 give 2
            // and 3.
            lenPositive /= 2;
            lenNeg /= 2;
            // First and last parts keep lenNeg at zero, so their stretch is made symmetric.
            // Interior parts take the shorter half on both sides, so 2 and 3 become 2 and 2.
            if (Math.Abs(lenNeg) < 1e-06)
            {
                lenNeg = lenPositive;
            }
            else
            {
                lenPositive = lenNeg = Math.Min(lenPositive, lenNeg);
            }
            // The weight is the inverse of the total stretch, so with 2 and 2 it is 0.25, and
            // weight times length comes to 1.
            weight = 1 / (lenPositive + lenNeg);
            #endregion

            resultForce = new List<FreeLoadForceCalculator.PointPairValue>();
            // At either end, one pair is centred on the node along its own direction. Interior
            // nodes get two pairs that meet at the node: one back along the current direction and
            // one forward along the next.
            if (partIndex == 0)
            {
                resultForce.Add(new FreeLoadForceCalculator.PointPairValue(workNode + (-forceDirection * lenPositive), workNode + (forceDirection * lenPositive), weight, weight));
            }
            else if (partIndex == points.Count - 1)
            {
                resultForce.Add(new FreeLoadForceCalculator.PointPairValue(workNode + (-forceDirection * lenPositive), workNode + (forceDirection * lenPositive), weight, weight));
            }
            else
            {
                helpVec = points[partIndex + 1].Item2;
                Vector3D nextDirection = helpVec.Normalize;
                resultForce.Add(new FreeLoadForceCalculator.PointPairValue(workNode + (-forceDirection * lenPositive), workNode, weight, weight));
                resultForce.Add(new FreeLoadForceCalculator.PointPairValue(workNode, workNode + (nextDirection * lenNeg), weight, weight));
            }
            return nodalSolver.GetForces(resultForce, 2, 0.00001);
        }

        FemElement2D CreateWallElement(Node point1, Node point2, Node point3, Node point4, ConcretingDistanceCalculator modelHelper, DirectionOfConcreting direction,
            MemberPart3D parentMemberPart, Dictionary<ISegment3D, MemberPart3D> map, IReinforcement3D steelLongReinforcement,
            IDRCalcCase drAnCase, IList<ISurfaceMesh> meshes)
        {
            ConcreteMaterialFilter concreteFilter = new ConcreteMaterialFilter();
            concreteFilter.Member = parentMemberPart;
            FemElement2D newFem2D = new FemElement2D();
            newFem2D.IsCoveringElement = true;
            newFem2D.Node1 = point1.Id;
            newFem2D.Node2 = point2.Id;
            newFem2D.Node3 = point3.Id;
            newFem2D.Node4 = point4.Id;

            ConcreteMaterialFilter lookupFilter = new ConcreteMaterialFilter();
            // When parentMemberPart is null, the first entry of map is used instead, so map must
            // then be non-empty or First throws.
            lookupFilter.Member = parentMemberPart ?? map.First().Value;
            // FirstOrDefault yields null when no concrete diagram matches the member, and
            // ComputeConcreteResultant would then fail on it.
            var concreteType = drAnCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(lookupFilter.IsConcreteOfMember);

            double wc = ComputeConcreteResultant(point1, point2, modelHelper, direction, meshes, concreteType);
            if (concreteFilter.Member != null)
            {
                newFem2D.MaterialIndex = ResolveSteelBarIndex(drAnCase, concreteFilter.Member, wc, steelLongReinforcement);
            }
            else
            {
                var val = map.First();
                newFem2D.MaterialIndex = ResolveSteelBarIndex(drAnCase, val.Value, wc, steelLongReinforcement);
            }
            newFem2D.MaterialData = Assembler.GetMaterialData();
            Assembler.IsConcreteConfined(newFem2D, newFem2D.SlabThickness);

            // The element is added to the shared analysis model here as well as returned.
            analysisModel.FemElementsPlane.Add(newFem2D);
            return newFem2D;
        }

        /// <summary>
        /// Only the edge from point1 to point2 is measured, from its midpoint.
        /// </summary>
        double ComputeConcreteResultant(Node point1, Node point2, ConcretingDistanceCalculator modelHelper, DirectionOfConcreting direction,
            IList<ISurfaceMesh> meshes, IMaterialDiagramConcrete normDesignConcrete)
        {
            LineSegment3D assignedLine = new LineSegment3D(point1, point2);

            // For point1 (0,0,0) and point2 (2,0,4), the midpoint is (1,0,2).
            IPoint3D baseNode = point1 + ((point2 - point1) * 0.5);
            double wc;
            double h, w;
            // CalculateDistance returns wc and also sets h and w, and all three feed the concrete
            // diagram below.
            wc = modelHelper.CalculateDistance(baseNode, assignedLine, meshes, out h, out w);
            return normDesignConcrete.GetEffectiveWidthBehindReinforcement(h, wc, w);

        }
    }
}
