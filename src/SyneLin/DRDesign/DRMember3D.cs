using System.Collections.Generic;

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
    }
}
