namespace SyneLin.OpenModel.Concrete
{
    public enum EffectConsideredType
    {
        SidesSway,
        TotalLength,
    }
}
