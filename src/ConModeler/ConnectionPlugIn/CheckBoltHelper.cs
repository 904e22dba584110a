using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Helpers about the bolts (connectors) of a connection model.
	/// </summary>
	public static class CheckBoltHelper
	{
		/// <summary>
		/// Every connector grid of the model (bolt and anchor grids).
		/// </summary>
		public static IList<IFastenerGrid> GetAllConnectorGrids(IConnectionModel model)
		{
			return model.ConnectorGrids.Values.Where(g => g != null).ToList();
		}

		/// <summary>
		/// Grip length of each connector by its unique id: the length of shank between the plates its
		/// grid connects. A connector listed in more than one grid keeps the first grid's value.
		/// </summary>
		public static Dictionary<int, double> GetConnectorGripLengths(IEnumerable<IFastenerGrid> grids)
		{
			var result = new Dictionary<int, double>();
			foreach (var grid in grids)
			{
				foreach (var connector in grid.Fasteners.Where(c => c != null))
				{
					if (!result.ContainsKey(connector.UniqueId))
					{
						result.Add(connector.UniqueId, grid.InnerLengthOfShank);
					}
				}
			}

			return result;
		}
	}
}
