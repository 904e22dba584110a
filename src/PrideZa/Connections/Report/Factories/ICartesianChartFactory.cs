/*
 * Turns check data into a chart image returned as a Stream, and both overloads take
 * Image2DSettings to control the output.
 */
using System.IO;
using System.Threading.Tasks;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.DTOs;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Factories;

public interface ICartesianChartFactory
{
	Task<Stream> CreateAndRenderAsync(AnalysisCheckResData data, IConnectionChecksResourceProvider connectionChecksResourceProvider, Image2DSettings image2DSettings);

	/// <summary>
	/// The caller passes the title here as a string, whereas the other overload receives a resource
	/// provider instead.
	/// </summary>
	Task<Stream> CreateAndRenderAsync(StiffnessChekData data, string title, Image2DSettings image2DSettings);
}
