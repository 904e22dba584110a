using System;
using AnalysisModel;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Gives the results of 2D elements (shells and bond elements) of one result type, per element.</summary>
	public class ResultElement2DReader
	{
		public enum ResultType
		{
			Beam,
			Nx,
			Ny,
			Nxy,
			Total,
		}

		private readonly Dictionary<object, List<ResultElement2DBase>> results = new Dictionary<object, List<ResultElement2DBase>>();

		public ResultElement2DReader(ResultType type)
		{
			Type = type;
		}

		public ResultType Type { get; }

		/// <summary>Stores one result of the element.</summary>
		public void Add(object element, ResultElement2DBase result)
		{
			List<ResultElement2DBase> list;
			if (!results.TryGetValue(element, out list))
			{
				list = new List<ResultElement2DBase>();
				results.Add(element, list);
			}
			list.Add(result);
		}

		/// <summary>All results of the element, one per result case; empty when it has none.</summary>
		public IEnumerable<ResultElement2DBase> GetResultElements(object element)
		{
			List<ResultElement2DBase> list;
			return results.TryGetValue(element, out list) ? list : Enumerable.Empty<ResultElement2DBase>();
		}

		public IList<ResultElement2D> GetResults(IFemElement2D element)
		{
			return GetResultElements(element).OfType<ResultElement2D>().ToList();
		}

		public IList<ResultBondElement2D> GetResults(IConcreteReinforcementBondElement element)
		{
			return GetResultElements(element).OfType<ResultBondElement2D>().ToList();
		}

		public IList<ResultElement2D> GetResultForElement(IFemElement2D element)
		{
			return GetResults(element);
		}

		public IList<ResultBondElement2D> GetResultForElement(IConcreteReinforcementBondElement element)
		{
			return GetResults(element);
		}
	}
}
