using System.Linq;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Input of a distributed point support being built in a 3D model, and the search of the
    /// model group its member part belongs to.
    /// </summary>
    public class SupportBuildState
    {
        /// <summary>Input of the distributed point support.</summary>
        public IPointSupportDistributedParam Parameters { get; set; }

        /// <summary>True when <paramref name="group"/> holds the 3D member part of <see cref="Parameters"/>.</summary>
        public bool IsSupportGroup(Model3DGroup group)
        {
            MemberPart part = Parameters?.MemberPart3D;
            return group != null && part != null && group.Children.Contains(part);
        }
    }
}
