namespace SyneLin.DxfSelector
{
    /// <summary>Data of the DXF selector, held by its wrapper.</summary>
    public class DxfSelectorData
    {
    }
}
