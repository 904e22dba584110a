using CI.Geometry3D;
using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// Reads the step times and nodal temperatures of a thermal analysis.
	/// </summary>
	public interface ITAResultsReader
	{
		IList<double> ReadAllLoadCaseStepTimes(string path);

		IDictionary<int, IList<double>> ReadAllLoadCaseStepTemperatures(string path, IList<IPoint3D> nodes);
	}
}
