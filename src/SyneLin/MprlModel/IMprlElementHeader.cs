using System;

namespace SyneLin.MprlModel
{
    /// <summary>Header of an element of the section and material library (MPRL): its name and where it is stored.</summary>
    public interface IMprlElementHeader
    {
        string Name { get; }

        /// <summary>Id of the table the element is in.</summary>
        Guid DatabaseTableUniqueId { get; }

        /// <summary>Id of the element in its table.</summary>
        Guid UniqueElementId { get; }
    }
}
