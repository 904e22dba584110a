using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Gives the results of 1D elements (bars, bushes, tendons) of one result type, per element.</summary>
	public class ResultElement1DReader
	{
		public enum ResultType
		{
			InternalForces,
			Strains,
			Stresses,
			Total,
		}

		private readonly Dictionary<object, List<ResultElement1DBase>> results = new Dictionary<object, List<ResultElement1DBase>>();

		public ResultElement1DReader(ResultType type)
		{
			Type = type;
		}

		public ResultType Type { get; }

		/// <summary>Stores one result of the element.</summary>
		public void Add(object element, ResultElement1DBase result)
		{
			List<ResultElement1DBase> list;
			if (!results.TryGetValue(element, out list))
			{
				list = new List<ResultElement1DBase>();
				results.Add(element, list);
			}
			list.Add(result);
		}

		/// <summary>All results of the element, one per result case; empty when it has none.</summary>
		public IEnumerable<ResultElement1DBase> Results(object element)
		{
			List<ResultElement1DBase> list;
			return results.TryGetValue(element, out list) ? list : Enumerable.Empty<ResultElement1DBase>();
		}

		public IList<ResultElement1D> GetResultForElement(object element)
		{
			return Results(element).OfType<ResultElement1D>().ToList();
		}

		public IList<ResultElement1D> GetResultElements(object element)
		{
			return GetResultForElement(element);
		}

		public IEnumerable<ResultElement1DBase> GetResultElementsA1D(object element)
		{
			return Results(element);
		}
	}
}
