using SyneLin.Common;
using PrideZa.Structure.Presentation;
using System.Threading.Tasks;

namespace PrideZa.SMember.Services
{
    /// <summary>
    /// IReportService
    /// </summary>
    public interface IReportService
    {
        /// <summary>
        /// Render
        /// </summary>
        /// <param name="data"></param>
        /// <param name="outputDirectory"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        ReportResult Render(IPresentationData data, string outputDirectory, ICalculationProgress progress);

        /// <summary>
        /// RenderAsync
        /// </summary>
        /// <param name="data"></param>
        /// <param name="outputDirectory"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        Task<ReportResult> RenderAsync(IPresentationData data, string outputDirectory, ICalculationProgress progress);
    }

    /// <summary>
    /// ReportStatus
    /// </summary>
    public enum ReportStatus
    {
        /// <summary>
        /// The first member, so it is the default value of an uninitialised ReportStatus.
        /// </summary>
        OK,
        Failed
    }
}
