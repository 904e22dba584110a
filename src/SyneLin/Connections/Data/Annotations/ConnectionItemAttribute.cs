using System;

namespace SyneLin.Connections.Data.Annotations
{
    /// <summary>Names the type (full name) of the connection item a path property refers to.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ConnectionItemAttribute : Attribute
    {
        public ConnectionItemAttribute(string itemType)
        {
            ItemType = itemType;
        }

        public string ItemType { get; }
    }
}
