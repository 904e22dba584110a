using PrideZa.Common.Services.Progress;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ConModeler.ConnectionPlugIn.Services
{
	/// <summary>
	/// Stand-in for the sample generator: a parameter set is valid only when the connection engine's
	/// checks pass on it, and the engine is not part of this code, so generating throws
	/// NotSupportedException.
	/// </summary>
	public class MlProjectGeneratorService : IMlProjectGeneratorService
	{
		private const string NoEngine = "The connection engine is not in the repository: parameter sets can't be checked.";

		public Task<IList<string>> GenerateValidRandomParametersSetsAsync(IConnItemPersitence connData, ConnectionDataContract conData, Guid connectionId,
			Dictionary<int, ConnectionCalcCase> calcCases, int variantsCount, IProgressReporter progress, CancellationToken cancellationToken)
			=> throw new NotSupportedException(NoEngine);
	}
}
