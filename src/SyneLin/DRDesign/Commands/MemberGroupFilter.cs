namespace SyneLin.DRDesign.Commands
{
    /// <summary>Finds the model group of the member an internal force belongs to.</summary>
    public class MemberGroupFilter
    {
        /// <summary>The internal force whose member group is looked for.</summary>
        public MemberInternalForce TargetMember { get; set; }

        /// <summary>
        /// True when <paramref name="group"/> is the group of the 1D member of
        /// <see cref="TargetMember"/>: both ids are given and equal.
        /// </summary>
        public bool MatchesTargetMemberGroup(Model2DGroup group)
        {
            return group != null && TargetMember != null
                && group.BeamModelId.HasValue && TargetMember.ModelId.HasValue
                && group.BeamModelId.Value == TargetMember.ModelId.Value;
        }
    }
}
