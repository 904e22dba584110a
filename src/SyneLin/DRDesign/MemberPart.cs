namespace SyneLin.DRDesign
{
    /// <summary>
    /// A part of a member (wall, swept solid, ...).
    /// </summary>
    public abstract class MemberPart : ModelBase
    {
        public int ID => Id;

        public int OperationID => OperationId;

        /// <summary>Kind (order number) of the group the part belongs to.</summary>
        public int Kind { get; set; }

        public DRMaterial DRMaterial { get; set; }

        public DRMaterial Material { get => DRMaterial; set => DRMaterial = value; }

        public double Thickness { get; set; }

        public double Height { get; set; }

        /// <summary>The 3D group (member) the part belongs to.</summary>
        public Model3DGroup ParentKey { get; set; }

        /// <summary>Name of the 3D group the part was made from.</summary>
        public string Model3DGroupName { get; set; }

        public double ModelingRoundingRules { get; set; }

        public double MeshSize { get; set; }

        public bool SupplementToFEMNode { get; set; }

        /// <summary>Key of the part's edges, "&lt;id&gt;" of the part.</summary>
        public string CreateMemberEdgeID()
        {
            return Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
