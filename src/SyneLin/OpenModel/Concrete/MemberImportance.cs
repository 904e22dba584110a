namespace SyneLin.OpenModel.Concrete
{
    public enum MemberImportance
    {
        Normal,
        Big,
    }
}
