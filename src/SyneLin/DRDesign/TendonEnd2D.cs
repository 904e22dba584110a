namespace SyneLin.DRDesign
{
    /// <summary>
    /// An end of a post-tensioned tendon; the anchorage is null where the end has none.
    /// </summary>
    public class TendonEnd2D
    {
        public object Anchorage { get; set; }
    }
}
