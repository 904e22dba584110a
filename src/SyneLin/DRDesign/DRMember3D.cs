using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The member of a 3D design model: its parts and the 3D groups they are made from.
    /// </summary>
    public class DRMember3D : ModelBase
    {
        public IList<MemberPart> MemberParts { get; } = new List<MemberPart>();

        public IList<Model3DGroup> Model3DGroups { get; } = new List<Model3DGroup>();

        public IList<Model3DGroup> Groups => Model3DGroups;

        public IList<Model3DGroup> GetModel3DGroup()
        {
            return Model3DGroups;
        }

        /// <summary>
        /// The 1D member description (axis, cross-section) of the member the part of the id belongs to;
        /// null when the part or its member has none.
        /// </summary>
        public Member1DAttribute GetMember1DAttribute(int partId)
        {
            MemberPart part = MemberParts.FirstOrDefault(p => p.ID == partId);
            Model3DGroup member = part?.ParentKey ?? Model3DGroups.FirstOrDefault(g => g.Children.Any(c => c.Id == partId));
            return member?.GetAttribute<Member1DAttribute>();
        }

        /// <summary>The rectangular bearing plate input placed at the node of the index; null when none is.</summary>
        public IRectBearingPlateParam GetRectBearingPlateParamOfNode(int nodeIndex)
        {
            return Model3DGroups.SelectMany(g => g.GetAttributesOfType<IRectBearingPlateParam>())
                .FirstOrDefault(p => p.Node && p.NodeIndex == nodeIndex);
        }
    }
}
