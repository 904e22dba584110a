/*
 * Renders one stiffness diagram per data item into the report as HTML. BuildAsync walks the data
 * in order and asks the chart factory for a rendered image stream. It hands that stream to the
 * image storage service under a numbered name, then appends an image tag and a caption built from
 * a localized template, the diagram title and the load case. GetDataTitle supplies the title from
 * the load component, and the same title feeds both the chart and the caption.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Common;
using PrideZa.Connections.Report;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Services;
using PrideZa.Connections.Report.Factories;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.Connections.Report.Sections
{
    internal class CheckStiffnessImage : IReportSection
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.sections.checkstiffnessimage");
        
        /// <summary>
        /// May be null, in which case BuildAsync produces no output.
        /// </summary>
        private readonly ICollection<StiffnessChekData>? dataSource;
        private readonly IImageStorageService imageStorageService;
        private readonly Image2DSettings image2DSettings;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly ICartesianChartFactory cartesianChartFactory;

        public CheckStiffnessImage(
            ICollection<StiffnessChekData>? dataSource,
            IImageStorageService imageStorageService,
            Image2DSettings image2DSettings,
            IConnectionChecksResourceProvider connectionChecksResourceProvider,
            ICartesianChartFactory cartesianChartFactory)
        {
            this.dataSource = dataSource;
            this.imageStorageService = imageStorageService;
            this.image2DSettings = image2DSettings;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.cartesianChartFactory = cartesianChartFactory;
        }

        public async Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // The null-conditional falls back to 0, so a null source still logs a count.
            ideaLogger.LogDebug("Creating stiffness image section report for {Count} items", dataSource?.Count ?? 0);

            if (dataSource == null || dataSource.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder stringBuilder = new StringBuilder();

            // This 1-based counter numbers the log entries and also suffixes the saved image name.
            // The first item is saved as the settings Name followed by 1, the second by 2, so each
            // image in the section gets its own name.
            int order = 1;
            foreach (StiffnessChekData data in dataSource)
            {
                ideaLogger.LogDebug("Creating stiffness image for item {Index}", order);
                
                string title = GetDataTitle(data);                

                // The rendered stream is disposed only after it has been saved and its markup
                // appended.
                using (Stream stream = await cartesianChartFactory.CreateAndRenderAsync(data, title, image2DSettings))
                {
                    string imagePath = imageStorageService.SaveImage(image2DSettings.Format, stream, $"{image2DSettings.Name}{order}");
                    
                    // Add image.
                    stringBuilder.AppendLine(ProtocolHelpers.WriteImg(imagePath, title, "", "", ""));

                    // Add image info.
                    stringBuilder.AppendFormat("<br /><span>{0}</span> <br />", string.Format(connectionChecksResourceProvider.GetString("StiffnessDiagram"), title) + ", " + data.LoadCase);
                }
                order++;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps the load component to the diagram title. Any component other than Nx, Mx, My or Mz
        /// throws, which aborts the whole section.
        /// </summary>
        private static string GetDataTitle(StiffnessChekData data)
        {
            return data.ComponentId switch
            {
                StiffnessChekData.LoadComponent.Nx => "N - δ",
                StiffnessChekData.LoadComponent.Mx => "Mx - ϕ",
                StiffnessChekData.LoadComponent.My => "My - ϕy",
                StiffnessChekData.LoadComponent.Mz => "Mz - ϕz",
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(data.ComponentId),
            };
        }
    }
}
