using System.Collections.Generic;
using MidasNX.Contracts.Models;

namespace IdeaMidasCivilNXPlugin.Utils.Extensions
{
	internal static class ForceTableExtensions
	{
		/// <summary>
		/// The rows of the table grouped by element id ("Elem") and load name ("Load"), each group in
		/// table order.
		/// </summary>
		public static Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> GetForcesDictionary(this ForceTable table)
		{
			var result = new Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>>();
			foreach (Dictionary<string, string> row in table.Data)
			{
				var key = (row.GetElement<string>("Elem"), row.GetElement<string>("Load"));
				if (!result.TryGetValue(key, out List<Dictionary<string, string>> rows))
				{
					result[key] = rows = new List<Dictionary<string, string>>();
				}
				rows.Add(row);
			}
			return result;
		}
	}
}
