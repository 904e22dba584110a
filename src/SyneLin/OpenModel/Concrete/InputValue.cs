namespace SyneLin.OpenModel.Concrete
{
    public enum InputValue
    {
        Automatic,
        Manual,
        MinimumValue,
    }
}
