namespace SyneLin.OpenModel.Concrete
{
    public enum ValueTypec
    {
        Automatic,
        Manual,
        MinValue,
    }
}
