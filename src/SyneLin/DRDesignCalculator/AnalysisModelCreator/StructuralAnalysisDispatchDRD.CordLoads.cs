/*
 * Builds a cord element at a node, registers it with both the analysis model and the solver, and
 * passes the node and the element's returned value to ElementLoads.
 */
using System.Windows;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private void ApplyCordLoad(Node node, Vector grav)
        {
            // The first vector is always the unit z axis; the second takes two values derived from
            // grav, with its third component fixed at zero.
            ElementLoads.Invoke(node, AddCordElement(node, new Vector3D(0d, 0d, 1d), new Vector3D(DefaultHolder402.Get(ref grav), SingletonHolder074.Get(ref grav), 0d)));
        }

        private int AddCordElement(Node node, Vector3D angVel, Vector3D gravity)
        {
            Cord2R circle = Sentinel129.Get();
            HolderHaze.Invoke(circle, node);
            HolderRivulet.Invoke(circle, InstanceHolder01410.Get(node, angVel));
            DefaultHolder111.Invoke(circle, InstanceHolder01410.Get(InstanceHolder0658.Invoke(circle), gravity));
            InstanceHolder0348.Invoke(circle, solver.NextId());
            PlainTag.Invoke(InstanceHolder0634.Invoke(analysisModel), circle);
            solver.AddElement(circle, InstanceHolder0895.Invoke(circle));

            // Returns the same value that was passed to solver.AddElement.
            return InstanceHolder0895.Invoke(circle);
        }
    }
}
