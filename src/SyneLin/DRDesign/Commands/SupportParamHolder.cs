using System.Linq;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>Finds the model group of the member part a distributed point support lies in.</summary>
    public class SupportParamHolder
    {
        /// <summary>Input of the distributed point support.</summary>
        public IPointSupportDistributedParam Param { get; set; }

        /// <summary>True when <paramref name="group"/> holds the member part of <see cref="Param"/>.</summary>
        public bool MatchesGroup(Model2DGroup group)
        {
            MemberPart part = Param?.Part;
            return group != null && part != null && group.Items.Contains(part);
        }
    }
}
