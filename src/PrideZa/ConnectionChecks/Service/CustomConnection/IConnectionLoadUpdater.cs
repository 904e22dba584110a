/*
 * Applies a CalcCaseData list as the loading of connection conId in an IConnectionProject and
 * returns the resulting ConDataContract; both bool flags are optional and default to null.
 */
using ConModeler.Data;
using SyneLin.Connections.Data;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.CustomConnection
{
	public interface IConnectionLoadUpdater
	{
		ConDataContract UpdateConnectionLoading(IConnectionProject connectionProject, int conId, List<CalcCaseData> loading, bool? equilibrium = null,
			bool? percentageLoad = null);
	}
}
