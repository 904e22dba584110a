using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Services.Detail
{
	/// <summary>
	/// Sums of out-of-plane forces, one per wall and load case; values added under the same wall and
	/// load case are summed.
	/// </summary>
	public class SumResults
	{
		private readonly Dictionary<(int WallId, string LoadCaseName), double> sums = new Dictionary<(int WallId, string LoadCaseName), double>();

		public void Add(int wallId, string loadCaseName, double valueToSum)
		{
			var key = (wallId, loadCaseName);
			sums.TryGetValue(key, out double sum);
			sums[key] = sum + valueToSum;
		}

		public bool IsEmpty() => sums.Count == 0;

		/// <summary>The smallest sum as (WallId, LoadCaseName, Value).</summary>
		public Tuple<int, string, double> GetMinSum() => ToTuple(sums.OrderBy(s => s.Value).First());

		/// <summary>The largest sum as (WallId, LoadCaseName, Value).</summary>
		public Tuple<int, string, double> GetMaxSum() => ToTuple(sums.OrderByDescending(s => s.Value).First());

		public void ClearSums() => sums.Clear();

		private static Tuple<int, string, double> ToTuple(KeyValuePair<(int WallId, string LoadCaseName), double> sum) =>
			Tuple.Create(sum.Key.WallId, sum.Key.LoadCaseName, sum.Value);
	}
}
