namespace SyneLin.OpenModel.Concrete
{
    public enum ValueTypec0
    {
        Automatic,
        Manual,
        MinValue1,
        MinValue2,
    }
}
