/*
 * Adds the project overview section to a report. If the section is enabled for the given state, it
 * adds an image and then a level-1 chapter header. The header's title comes from the localized
 * Strings class, and its culture comes from the ExportCulture resource.
 */
using GALVENO.UI.Controls;
using GALVENO.UI.Protocol;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Converters;
using PrideZa.Structure.Presentation;
using System.Globalization;
using System.Threading;

namespace PrideZa.SMember
{
    internal class SolutionScope : PrideZa.SMember.Services.ReportSection
    {
        public SolutionScope(CultureInfo culture)
            : base(culture)
        {
        }

        public override void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            // When the section is disabled, it returns before adding anything to the builder.
            bool enabled = this.Enabled(state);
            if (!enabled)
            {
                return;
            }

            AddImageFromBytes(builder, "ProjectOverviewImage");

            string culture = GetResourceFromKey("ExportCulture");

            IChapterHeader header = GetHeader();
            // Unlike the culture, which is looked up by key, the title is read from a strongly
            // typed resource property.
            AddTitle(header, PrideZa.SMemberPluginBase.Resources.Localization.Strings.Heading_1_ProjectOverview);
            SetHeaderLevel(header, 1);
            SetHeaderCulture(header, culture);

            AddHeader(builder, header);
        }
    }
}
