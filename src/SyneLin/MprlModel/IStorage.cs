using System;
using System.Collections.Generic;

namespace SyneLin.MprlModel
{
    /// <summary>A storage of the tables of the section and material library (MPRL).</summary>
    public interface IStorage
    {
        /// <summary>The first element named <paramref name="name"/> that passes <paramref name="filter"/>; null if none.</summary>
        IMprlElementHeader SearchElement(IMprlFilter filter, string name);

        /// <summary>The headers of all elements of table <paramref name="tableId"/>, in table order (a new list).</summary>
        IList<IMprlElementHeader> GetTable(Guid tableId);

        /// <summary>The element <paramref name="header"/> heads; null if not stored.</summary>
        IMprlElement GetMprlElement(IMprlElementHeader header);
    }
}
