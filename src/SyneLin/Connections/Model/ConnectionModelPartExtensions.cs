using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
	/// <summary>Method forms of the part collections of a connection model, as the commands call them.</summary>
	public static class ConnectionModelPartExtensions
	{
		public static IDictionary<int, IWeld> GetWelds(this IConnectionModel model) => model.Welds;

		public static IDictionary<int, IFastenerGrid> GetFastenerGrids(this IConnectionModel model) => model.ConnectorGrids;

		public static IDictionary<int, IConnectedBeam> GetConnectedBeams(this IConnectionModel model) => model.Beams;

		public static IDictionary<int, IPlate> GetPlates(this IConnectionModel model) => model.AllPlates;
	}
}
