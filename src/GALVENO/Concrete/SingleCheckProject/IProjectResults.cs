using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The check results of a project, kept per section extreme.</summary>
	public interface IProjectResults
	{
		/// <summary>The results of the extreme; with create false, null when it has none, with create true an empty list then.</summary>
		IList<object> GetResultsInSection(CI.DataModel.IModelItem sectionExtreme, bool create);
	}
}
