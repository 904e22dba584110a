namespace PrideZa.SMember
{
    internal sealed class AssemblyInfo
    {
        protected internal static readonly AssemblyInfo reasonCache;
    }

    internal sealed class AssemblyInfoImageSerializer
    {
        protected internal static readonly AssemblyInfoImageSerializer reasonCache;
    }

    internal sealed class AssemblyInfoWindowDictionary
    {
        protected internal static readonly AssemblyInfoWindowDictionary reasonCache;
    }
}
