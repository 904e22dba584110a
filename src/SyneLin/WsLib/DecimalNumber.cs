namespace SyneLin.WsLib
{
    /// <summary>
    /// Entry kind of a library item parameter that is edited as a decimal number (see
    /// <see cref="LibItemDefine.AddEntry{T}"/>); the value itself is stored as a double.
    /// </summary>
    public sealed class DecimalNumber
    {
    }
}
