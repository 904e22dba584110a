using System;

namespace SyneLin.Connections.Data.Annotations
{
    /// <summary>Names the parameter interfaces (full type names, comma separated) a connection data class offers.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ConParamInterfacesAttribute : Attribute
    {
        public ConParamInterfacesAttribute(string interfaces)
        {
            Interfaces = interfaces;
        }

        public string Interfaces { get; }
    }
}
