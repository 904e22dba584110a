using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The check results of a project, kept per section extreme.</summary>
	public class ProjectResults : IProjectResults
	{
		private readonly Dictionary<CI.DataModel.IModelItem, IList<object>> results = new Dictionary<CI.DataModel.IModelItem, IList<object>>();

		public IList<object> GetResultsInSection(CI.DataModel.IModelItem sectionExtreme, bool create)
		{
			if (!results.TryGetValue(sectionExtreme, out var list) && create)
			{
				list = new List<object>();
				results[sectionExtreme] = list;
			}

			return list;
		}
	}
}
