namespace SyneLin.MprlModel
{
    /// <summary>An element (item) of a table of the section and material library (MPRL).</summary>
    public interface IMprlElement
    {
    }
}
