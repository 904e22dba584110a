namespace SyneLin.OpenModel.Concrete
{
    public enum DeflectionRequirementEc2
    {
        General,
        Brittle,
    }
}
