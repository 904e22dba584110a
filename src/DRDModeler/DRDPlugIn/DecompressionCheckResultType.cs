namespace DRDModeler.DRDPlugIn
{
    /// <summary>The value shown for the decompression check.</summary>
    public enum DecompressionCheckResultType
    {
        Strain,
    }
}
