namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>Data of one weld that the connection checks work with.</summary>
    public interface IWeldData
    {
    }
}
