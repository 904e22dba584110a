/*
 * Connects a connection project to solver calculation requests. The calc item id string is parsed
 * as a Guid to find one connection, which either writes solver input files or takes solver output
 * files to evaluate. The cancellation token given at construction is passed on when the input
 * files are created.
 */
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.FemSolverAbstraction.Service;
using Newtonsoft.Json;
using Sentry;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PrideZa.ConnectionChecks.Service.CustomConnection
{
	/// <summary>
	/// ConnectionIO - calculation solver requests
	/// </summary>
	internal class ConnectionIO : ICalculationInput, ICalculationOutput
	{
		private readonly IConnectionProject connectionProject;
		private readonly CancellationToken cancellationToken;

		internal ConnectionIO(IConnectionProject connectionProject, CancellationToken cancellationToken)
		{
			this.connectionProject = connectionProject;
			this.cancellationToken = cancellationToken;
		}

		public void EvaluateOutputFiles(string calcItemId, IEnumerable<CalculationOutput> outputFiles)
		{
			// Guid.Parse throws a FormatException when calcItemId is not a Guid string.
			Guid conId = Guid.Parse(calcItemId);
			var connection = connectionProject.GetConnection(conId);

			connection.EvaluateResults(outputFiles);
		}

		public IEnumerable<CalculationInput> GetInputFiles(string calcItemId)
		{
			Guid conId = Guid.Parse(calcItemId);
			var connection = connectionProject.GetConnection(conId);
			var solverTasks = connection.CreatePlasticAnalysisNasFiles(cancellationToken);
			IList<CalculationInput> calculationInputs = new List<CalculationInput>();
			foreach (var task in solverTasks)
			{	
				CalculationInput calculationInput = new CalculationInput();
				// Each input records its load case id and the calc item id, tying the file to one
				// case of one connection.
				calculationInput.CalcMetadata = new CalcMetadata() { LoadCaseId = task.CalcCaseId.ToString(), CalcItemId = calcItemId };
				// The stream is opened read-only and is not disposed here, so whoever uses the
				// returned inputs must close it.
				calculationInput.InputFile = new System.IO.FileStream(task.SolverInputFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				calculationInputs.Add(calculationInput);
			}

			return calculationInputs;
		}
	}
}
