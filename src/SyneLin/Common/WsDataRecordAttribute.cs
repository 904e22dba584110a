using System;

namespace SyneLin.Common
{
    /// <summary>Marks a class whose instances are stored as records of the working set.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class WsDataRecordAttribute : Attribute
    {
    }
}
