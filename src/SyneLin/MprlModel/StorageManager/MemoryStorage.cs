using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.MprlModel.StorageManager
{
    /// <summary>
    /// A library (MPRL) storage held in memory: tables of elements, each element kept with its header
    /// and its kind (container, shape, material, country) filters are matched against.
    /// </summary>
    public class MemoryStorage : IStorage
    {
        private readonly List<(IMprlElementHeader Header, MprlFilter Kind, IMprlElement Element)> items = new List<(IMprlElementHeader, MprlFilter, IMprlElement)>();

        /// <summary>Stores <paramref name="element"/> under <paramref name="header"/> as an element of kind <paramref name="kind"/>.</summary>
        public void Add(IMprlElementHeader header, MprlFilter kind, IMprlElement element)
        {
            lock (items)
            {
                items.Add((header, kind, element));
            }
        }

        public IMprlElementHeader SearchElement(IMprlFilter filter, string name)
        {
            lock (items)
            {
                return items.FirstOrDefault(i => i.Header.Name == name && (!(filter is MprlFilter f) || f.Matches(i.Kind))).Header;
            }
        }

        public IList<IMprlElementHeader> GetTable(Guid tableId)
        {
            lock (items)
            {
                return items.Where(i => i.Header.DatabaseTableUniqueId == tableId).Select(i => i.Header).ToList();
            }
        }

        public IMprlElement GetMprlElement(IMprlElementHeader header)
        {
            lock (items)
            {
                return items.FirstOrDefault(i => i.Header.DatabaseTableUniqueId == header.DatabaseTableUniqueId && i.Header.UniqueElementId == header.UniqueElementId).Element;
            }
        }
    }
}
