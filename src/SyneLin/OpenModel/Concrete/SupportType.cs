namespace SyneLin.OpenModel.Concrete
{
    public enum SupportType
    {
        Fixed,
        Pinned,
        Sway,
    }
}
