/*
 * Builds a map from each load case id to its name for a model; a null model gives an empty
 * dictionary.
 */
using SyneLin.Connections.Structure;
using PrideZa.PublicAPI;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Structure.Presentation.ResultsData
{
	    public static class ResultsDataHelper
    {
		public static IDictionary<int, string> GetLoadCasesNames(ISteelStructureModel model)
		{
			return model?.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => lc.Name) ?? new Dictionary<int, string>(0);
		}
	}
}
