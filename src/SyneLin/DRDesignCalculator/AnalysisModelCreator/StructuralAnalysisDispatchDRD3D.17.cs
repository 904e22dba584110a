/*
 * Builds gap sections and node coordinate systems for the analysis model, and checks for
 * cancellation. GetOrComputeValue creates one gap section per distinct brD, adds it to the model's
 * gaps, registers its cross-section with Calculator and caches its id. OrientNodeAndGetId picks an
 * axis perpendicular to a direction and has CreateCord build a Cord2R, whose id becomes the node's
 * type. CancelAnalysis releases and nulls analysisModel before throwing, so callers must not touch
 * the model after an OperationCanceledException.
 */
using AnalysisModel;
using AnalysisModelCreator;
using SyneLin.DRDesign;
using SyneLin.WsBaseCore;
using System;
using System.Threading;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        private int GetOrComputeValue(double brD)
        {
            int result;
            // The cache key is an exact double, so 0.5 and 0.5000001 each get their own gap
            // section.
            if (!this.valueCache.TryGetValue(brD, out result))
            {
                PGap pGap = AmUtli.AmUtilsDrd.CreateGapSection();
                pGap.SetMaterial(brD);
                pGap.SetStrength(0.00001);
                pGap.SetCrossSection(this.Calculator.GetCrossSection());
                bool flag = this.Calculator.CreateCrossSection(pGap, pGap.GetId());
                this.analysisModel.Get_Gaps().Add(pGap);
                result = pGap.GetId();
                // Caching the id means later calls with the same brD reuse this gap instead of
                // adding another to the model.
                this.valueCache[brD] = result;
            }
            return result;
        }
        private int OrientNodeAndGetId(Node node, CI.Geometry3D.Vector3D direction)
        {
            this.AssignPerpendicularAxis(node, direction);
            return node.GetId();
        }
        private bool VectorsAlmostEqual(CI.Geometry3D.Vector3D a, CI.Geometry3D.Vector3D b, double tol = 1E-10)
        {
            return CI.Extension.IsEqual(a.DirectionX, b.DirectionX, tol) && CI.Extension.IsEqual(a.DirectionY, b.DirectionY, tol) && CI.Extension.IsEqual(a.DirectionZ, b.DirectionZ, tol);
        }
        private void AssignPerpendicularAxis(Node node, CI.Geometry3D.Vector3D direction)
        {
            CI.Geometry3D.Vector3D axisX = new CI.Geometry3D.Vector3D(1.0, 0.0, 0.0);
            CI.Geometry3D.Vector3D axisY = new CI.Geometry3D.Vector3D(0.0, 1.0, 0.0);
            CI.Geometry3D.Vector3D axisZ = new CI.Geometry3D.Vector3D(0.0, 0.0, 1.0);
            // X is kept when the direction matches none of the six signed unit axes within 1E-10
            // per component. For example, (0,0,1) gives X and (-1,0,0) gives -Y.
            CI.Geometry3D.Vector3D perpendicular = axisX;
            if (this.VectorsAlmostEqual(direction, axisX, 1E-10))
            {
                perpendicular = axisY;
            }
            if (this.VectorsAlmostEqual(direction, axisY, 1E-10))
            {
                perpendicular = axisZ;
            }
            if (this.VectorsAlmostEqual(direction, axisZ, 1E-10))
            {
                perpendicular = axisX;
            }
            if (this.VectorsAlmostEqual(direction, -axisX, 1E-10))
            {
                perpendicular = -axisY;
            }
            if (this.VectorsAlmostEqual(direction, -axisY, 1E-10))
            {
                perpendicular = -axisZ;
            }
            if (this.VectorsAlmostEqual(direction, -axisZ, 1E-10))
            {
                perpendicular = -axisX;
            }
            // The id returned by CreateCord is stored as the node's type.
            node.SetNtype(this.CreateCord(node, direction, perpendicular));
        }

        private int CreateCord(Node node, CI.Geometry3D.Vector3D dir, CI.Geometry3D.Vector3D dirY)
        {
            Cord2R cord2R = Cord2R.Construct();
            cord2R.SetBegin(node);
            // Point2 is the node moved by dir, and point3 is point2 moved by dirY, so the three
            // points span the plane that orients the system.
            cord2R.SetPoint2(node + dir);
            cord2R.SetPoint3(cord2R.GetPoint2() + dirY);
            cord2R.SetCrossSection(this.secondarySolver.GetCrossSection());
            this.analysisModel.Get_Cords().Add(cord2R);
            bool flag = this.secondarySolver.CreateCrossSection(cord2R, cord2R.GetId());
            return cord2R.GetId();
        }

        private void CancelAnalysis()
        {
            if (this.cancellationSource != null)
            {
                if (this.cancellationSource.IsCancellationRequested)
                {
                    // The model is released and cleared before the throw, so nothing partly built
                    // is left behind when the analysis is cancelled.
                    this.analysisModel.Release();
                    this.analysisModel = null;
                    CancellationToken token = this.cancellationSource.Token;
                    token.ThrowIfCancellationRequested();
                }
            }
        }
    }
}
