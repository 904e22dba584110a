namespace SyneLin.OpenModel
{
    /// <summary>Holder of open-model enums that callers bring in with <c>using static</c>; its one caller takes none of them.</summary>
    public static class SyneLinEnums
    {
    }
}
