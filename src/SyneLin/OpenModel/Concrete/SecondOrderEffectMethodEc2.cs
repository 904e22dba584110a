namespace SyneLin.OpenModel.Concrete
{
    public enum SecondOrderEffectMethodEc2
    {
        Nominal,
        Nominalstiffness,
    }
}
