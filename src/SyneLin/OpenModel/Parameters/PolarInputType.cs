namespace SyneLin.OpenModel.Parameters
{
    public enum PolarInputType
    {
        Contravent,
    }
}
