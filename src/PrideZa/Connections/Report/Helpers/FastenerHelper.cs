/*
 * Collapses a sequence of connectors into one FastenerDto per distinct fastener and counts how
 * many connectors share each set of properties. Groups keep the order in which they first appear,
 * and a null input gives an empty list.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.DTOs;
using CI;
using CI.Common.Extension;
using SyneLin.Connections.Model;
using System.Linq;

namespace PrideZa.Connections.Report.Helpers;

internal static class FastenerHelper
{
    internal static IList<FastenerDto> GetFasteners(IEnumerable<IConnector> fasteners)
    {
        if (fasteners == null)
        {
            return new List<FastenerDto>();
        }
        var listFasteners = new List<FastenerDto>();

        // Maps the position of each distinct entry in fastenerUnique to the number of connectors
        // that match it. Keys run from 0 to Count-1, so the final loop can index both collections
        // by i.
        var fastenersHash = new Dictionary<int, int>();

        List<IConnectorProperties> fastenerUnique = new List<IConnectorProperties>();
        foreach (var properties in fasteners.Select(f => f.Properties))
        {
            // This is a linear search using FastenersEquals. For example, properties A, B, A'
            // where A' matches A give fastenerUnique [A, B] and counts {0:2, 1:1}.
            int index = fastenerUnique.FindIndex(x => FastenersEquals(properties, x));
            if (index == -1)
            {
                fastenerUnique.Add(properties);
                fastenersHash.Add(fastenerUnique.Count - 1, 1);
            }
            else
            {
                fastenersHash[index] = fastenersHash[index] + 1;
            }
        }

        for (int i = 0; i < fastenerUnique.Count; i++)
        {
            // The name and properties come from the first connector of each group; later matches
            // only raise the count.
            listFasteners.Add(new FastenerDto(fastenerUnique[i].BoltAssemblyName, fastenersHash[i], fastenerUnique[i]));
        }

        return listFasteners;
    }

    /// <summary>
    /// Two fasteners match only when gross area, diameter and fu all compare equal through IsEqual.
    /// The bolt assembly name is not compared, so fasteners with different names but equal
    /// properties merge under the first name.
    /// </summary>
    private static bool FastenersEquals(IConnectorProperties first, IConnectorProperties second)
    {
        if (!first.ConnectorGrossArea.IsEqual(second.ConnectorGrossArea))
        {
            return false;
        }

        if (!first.Diameter.IsEqual(second.Diameter))
        {
            return false;
        }

        if (!first.fu.IsEqual(second.fu))
        {
            return false;
        }

        return true;
    }
}
