namespace SyneLin.DxfSelector
{
    /// <summary>Wrapper of the DXF selector data, registered in the wrapper's context.</summary>
    public interface IDxfSelectorWr
    {
    }
}
