/*
 * Generates the report content for one connection in a project and returns it as a string. Besides
 * the connection and its data contract, it takes separate project and report blob storages, a
 * culture, the analysis check type, report setup and report type, a model image renderer and a
 * cancellation token.
 */
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Public;
using ConModeler.Data;
using SyneLin.Common;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Services;

namespace PrideZa.Connections.Report
{
	public interface ICheckbotAppReportService
	{
		Task<string> GenerateReportContentAsync(IConnectionInProject connectionInProject, ConDataContract conDataContract, IBlobStorage projectStorage, IBlobStorage reportStorage, CultureInfo cultureInfo, ConnectionHeaderData.AnalysisCheckType analysisType, ReportSetupData reportSetupData, IModelImageRenderer modelImageRenderer, TypeReport reportType, CancellationToken cancellationToken);
	}
}
