namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point on a member group where an internal force is wanted: the group, the position along
    /// the member and the kind of position. The callers name each value in more than one way; the
    /// other names read and write the same value.
    /// </summary>
    public class GroupSelector
    {
        public Model2DGroup Member2D { get; set; }

        public Model2DGroup NewGroup { get => Member2D; set => Member2D = value; }

        public Model2DGroup Group { get => Member2D; set => Member2D = value; }

        public double PosMember1D { get; set; }

        public double MemberLength { get => PosMember1D; set => PosMember1D = value; }

        public double X { get => PosMember1D; set => PosMember1D = value; }

        public InternalForcesPosType PosType { get; set; }

        public InternalForcesPosType MemberInternalForcesPos { get => PosType; set => PosType = value; }

        public ItemOrigin Origin { get; set; }
    }
}
