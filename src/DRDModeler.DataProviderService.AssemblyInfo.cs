using System.Reflection;

[assembly: AssemblyCompany("Example Structural Software Ltd.")]
#if DEBUG
[assembly: AssemblyConfiguration("Debug")]
[assembly: AssemblyTrademarkAttribute("Debug version")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif

[assembly: AssemblyDescription("©2008-2025\tExample Structural Software Ltd.")]
[assembly: AssemblyFileVersionAttribute("23.1.5.1123")]
[assembly: AssemblyProduct(@"DRDModeler.DataProviderService")]
[assembly: AssemblyTitle(@"DRDModeler.DataProviderService")]
[assembly: AssemblyVersionAttribute("23.1.5.1123")]
