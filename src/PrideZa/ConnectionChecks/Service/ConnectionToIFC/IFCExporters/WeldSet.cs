/*
 * Groups welds under one id, and the first weld serves as the set's reference.
 */
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC.IFCExporters
{
    public class WeldSet
    {
        public IEnumerable<IWeld> Welds { get;set; }
        public string Id { get; set; }

        public IWeld GetReferenceWeld()
        {
            // Returns null for an empty set, and throws when Welds is null.
            return Welds.FirstOrDefault();
        }
    }
}
