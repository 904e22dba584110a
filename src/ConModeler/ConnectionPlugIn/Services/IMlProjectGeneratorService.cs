using PrideZa.Common.Services.Progress;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ConModeler.ConnectionPlugIn.Services
{
	/// <summary>
	/// Generates random parameter sets of one connection that pass the connection's checks, as
	/// samples for the capacity predictor.
	/// </summary>
	public interface IMlProjectGeneratorService
	{
		/// <summary>
		/// Returns <paramref name="variantsCount"/> valid samples followed by the model configuration
		/// as the last entry.
		/// </summary>
		Task<IList<string>> GenerateValidRandomParametersSetsAsync(IConnItemPersitence connData, ConnectionDataContract conData, Guid connectionId,
			Dictionary<int, ConnectionCalcCase> calcCases, int variantsCount, IProgressReporter progress, CancellationToken cancellationToken);
	}
}
