namespace SyneLin.OpenModel.Concrete
{
    public enum ImperfectionDirection
    {
        InYDirection,
        InZDirection,
        InYZDirection,
        InZYDirection,
        Automatic,
    }
}
