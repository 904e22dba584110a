namespace SyneLin.OpenModel.Concrete
{
    public enum TypeOfCalculationDeflection
    {
        Total,
        Instant,
        Shrinkage,
        Creep,
    }
}
