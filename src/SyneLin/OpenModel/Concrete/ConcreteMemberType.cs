namespace SyneLin.OpenModel.Concrete
{
    public enum ConcreteMemberType
    {
        Beam,
        Column,
        Footing,
        Pile,
        Slab,
        TwoWaySlab,
        Wall,
        Other,
    }
}
