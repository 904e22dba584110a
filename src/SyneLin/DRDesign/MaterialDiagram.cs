using CI.Analysis;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A stress-strain diagram of a design model's material, for one kind of combination, kept
    /// among the model's physical parameters for the member (or bar) it belongs to.
    /// </summary>
    public class MaterialDiagram : PhysicalParameter
    {
        public string Id { get; set; }

        /// <summary>The member, reinforcement or tendon the diagram belongs to.</summary>
        public object Member { get; set; }

        public CombinationType CombinationType { get; set; }

        public CombinationType CurrentCombination { get => CombinationType; set => CombinationType = value; }

        public void SetTypeDiagram(CombinationType combinationType)
        {
            CombinationType = combinationType;
        }

        public bool IsTarget(object member)
        {
            return ReferenceEquals(Member, member);
        }

        /// <summary>Number of points of the service-state stress curve.</summary>
        public int SlsStressPointsCount { get; set; }

        public bool IsLimitConcreteTensionStress { get; set; }
    }
}
