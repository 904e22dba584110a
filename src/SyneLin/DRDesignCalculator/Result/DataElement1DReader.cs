using System.Collections.Generic;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Gives the solver data (bond, tension stiffening) of 1D finite elements, per element.</summary>
	public class DataElement1DReader
	{
		private readonly Dictionary<IFemElement1D, List<DataElement1D>> results = new Dictionary<IFemElement1D, List<DataElement1D>>();

		/// <summary>Stores one data item of its element.</summary>
		public void Add(DataElement1D data)
		{
			List<DataElement1D> list;
			if (!results.TryGetValue(data.Element, out list))
			{
				list = new List<DataElement1D>();
				results.Add(data.Element, list);
			}
			list.Add(data);
		}

		/// <summary>The data of the element, one item per result case; empty when it has none.</summary>
		public IList<DataElement1D> GetResults(IFemElement1D element)
		{
			List<DataElement1D> list;
			return results.TryGetValue(element, out list) ? list : new List<DataElement1D>();
		}
	}
}
