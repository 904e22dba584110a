namespace SyneLin.MprlModel
{
    /// <summary>Filter the elements of the section and material library (MPRL) are looked up with.</summary>
    public interface IMprlFilter
    {
    }
}
