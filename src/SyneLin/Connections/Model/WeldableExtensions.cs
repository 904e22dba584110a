using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
	/// <summary>Method form of the welds attached to a weldable part, as the commands call it.</summary>
	public static class WeldableExtensions
	{
		public static IList<IWeld> GetWelds(this IWeldable part) => part.MyWelds;
	}
}
