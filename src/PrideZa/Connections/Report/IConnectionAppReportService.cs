/*
 * Generates a report over several connections, taking their Guids as an already sorted sequence.
 * The returned Task carries no result, so any output must leave through the passed objects, such
 * as reportStorage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Public;
using ConModeler.Data;
using SyneLin.Common;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Factories;
using PrideZa.Common.Services.Progress;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report
{
	public interface IConnectionAppReportService
	{
		/// <summary>
		/// Renderers and the chart factory are passed in on each call rather than held by the
		/// service, and progress goes to the given IProgressReporter while the report is built.
		/// </summary>
		Task GenerateReportAsync(ConDataContract conDataContract, IBlobStorage projectStorage, IBlobStorage reportStorage, IEnumerable<Guid> sortedConnections, ReportSetupData reportSetupData, TypeReport reportType, IModelImageRenderer modelImageRenderer, IScene2DRenderer scene2DRenderer, ICartesianChartFactory cartesianChartFactory, IProgressReporter progress, CancellationToken cancellationToken);
	}
}
