using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    public class DRMember2D : ModelBase
    {
        public IList<MemberPart2D> Parts { get; } = new List<MemberPart2D>();

        public IList<MemberPart2D> Items => Parts;

        public IList<MemberPart2D> NetPart => Parts;

        public IList<MemberPart2D> Members => Parts;

        /// <summary>Items placed at points of the model (supports, ...).</summary>
        public IList<ModelBase> Nodes { get; } = new List<ModelBase>();

        /// <summary>Segment lines of the model.</summary>
        public IList<SolverData> Segments { get; } = new List<SolverData>();

        public IList<IReinforcement2D> Reinforcements { get; } = new List<IReinforcement2D>();

        public IList<ITendon2D> Tendons { get; } = new List<ITendon2D>();

        public IList<Model2DGroup> Groups { get; } = new List<Model2DGroup>();

        public IList<Model2DGroup> Model2DGroups => Groups;

        public IEnumerable<IReinforcement2D> AllReinforcements => Reinforcements;

        public IEnumerable<ITendon2D> AllTendons => Tendons;

        /// <summary>
        /// The rectangular bearing plate input of the group that holds the item with the operation id;
        /// null when no such group has one.
        /// </summary>
        public IRectBearingPlateParam GetRectBearingPlateByOperationId(int operationId)
        {
            return Groups.Where(g => g.Members.Any(m => m.OperationId == operationId))
                .Select(g => g.GetAttribute<IRectBearingPlateParam>())
                .FirstOrDefault(p => p != null);
        }
    }
}
