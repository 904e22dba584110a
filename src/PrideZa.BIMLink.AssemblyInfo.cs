using System;
using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle( "PrideZa.BIMLink" )]
[assembly: AssemblyDescription( "Connection of PrideZa" )]
[assembly: AssemblyConfiguration( "" )]
[assembly: AssemblyCulture( "" )]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: InternalsVisibleTo( "QAlib" )]
[assembly: InternalsVisibleTo( "PluginManager.Structural.Tests.SS" )]
[assembly: AssemblyVersion( "23.1.5.1123" )]

[assembly: AssemblyInformationalVersion("master")]

[assembly: AssemblyFileVersion( "23.1.5.1123" )]
