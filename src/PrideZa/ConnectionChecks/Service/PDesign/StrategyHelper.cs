using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	/// <summary>
	/// Helpers the pre-design strategies share.
	/// </summary>
	public static class StrategyHelper
	{
		/// <summary>Adds <paramref name="count"/> bolts at <paramref name="value"/> to the bolt string; a count below one adds nothing.</summary>
		public static void AddBoltString(List<ValueCount> boltString, double value, int count = 1)
		{
			ValueCount item = ValueCount.Create(value, count);
			if (item != null)
			{
				boltString.Add(item);
			}
		}

		/// <summary>Whether the part was found.</summary>
		public static bool HasValue<T>(T item) where T : class
		{
			return item != null;
		}

		/// <summary>
		/// The weakest steel (lowest fu) among the parts the weld joins, named as "#id"; null when the weld joins no steel part.
		/// </summary>
		public static string GetWeldWorstMaterialName(IWeld weld, out IMaterial material)
		{
			IMatSteel worst = (weld?.ConnectedParts ?? new IWeldable[0])
				.Select(p => p?.Material as IMatSteel)
				.Where(m => m != null)
				.OrderBy(m => m.fu)
				.FirstOrDefault();

			material = worst;
			return worst == null ? null : $"#{worst.Id}";
		}
	}
}
