namespace SyneLin.OpenModel.Concrete
{
    public enum TypeOfSupportConditions
    {
        None,
        Cantilever,
        MiddleSpan,
        Continuous,
        Simple,
    }
}
