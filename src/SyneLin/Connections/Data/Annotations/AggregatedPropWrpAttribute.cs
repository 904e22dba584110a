using System;

namespace SyneLin.Connections.Data.Annotations
{
    /// <summary>
    /// Marks a property whose value is wrapped as an aggregated parameter: the definition names the
    /// interface, the wrapper and the parameter type, comma separated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class AggregatedPropWrpAttribute : Attribute
    {
        public AggregatedPropWrpAttribute(string definition)
        {
            Definition = definition;
        }

        public string Definition { get; }
    }
}
