/*
 * Writes an outline section into a report through the builder. If the section is enabled for the
 * given state, it adds an image, then a level-1 chapter header, then a two-column table of three
 * description/value rows. Nearly all text comes from resource keys looked up through the base
 * section. The exception is the second row's value, which is the executing assembly's version.
 */
using GALVENO.UI.Common.Controls;
using SyneLin.WsBasicTypes;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Converters;
using PrideZa.Structure.Presentation;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace PrideZa.SMember
{
    internal class OutlineManager : PrideZa.SMember.Services.ReportSection
    {
        public OutlineManager(CultureInfo culture)
            : base(culture)
        {
        }

        public override void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            // A disabled section returns before touching the builder, so nothing is emitted, not
            // even the logo image.
            bool enabled = this.Enabled(state);// reportSettings
            if (!enabled)
            {
                return;
            }

            AddImageFromBytes(builder, "CompanyLogoImage");

            string culture = GetResourceFromKey("ExportCulture");
            string memberSingleString = GetResourceFromKey("ProductNameWithVersion");
            // The header gets its title, level and culture before AddHeader hands it to the
            // builder.
            IChapterHeader header = GetHeader();
            AddTitle(header, memberSingleString);
            SetHeaderLevel(header, 1);
            SetHeaderCulture(header, culture);
            AddHeader(builder, header);

            // The version is read from the assembly that contains this code and is printed as its
            // dotted string.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            // Only the first column gets an explicit width, the shared ProtocolHelpers value; the
            // second keeps its defaults.
            var tableColumnsDefinition = new TableColumnDefinition[2];
            tableColumnsDefinition[0] = new TableColumnDefinition()
            {
                GridLength = ProtocolHelpers.FirstColumnGridLength
            };
            tableColumnsDefinition[1] = new TableColumnDefinition();

            // The rows are listed in this order: project, the row titled by the TitleAuthor key
            // but filled with the version, then online.
            var rowValues = new ListItemData[]
                        {
                            new ListItemData()
                            {
                                Description = GetResourceFromKey("DesignInspectorHost.Reporting.Outline.TitleProject"),
                                Value = GetResourceFromKey("DesignInspectorHost.Reporting.Outline.ValueProject"),
                            },

                            new ListItemData()
                            {
                                Description = GetResourceFromKey("DesignInspectorHost.Reporting.Outline.TitleAuthor"),
                                Value = version.ToString(),
                            },

                            new ListItemData()
                            {
                                Description = GetResourceFromKey("DesignInspectorHost.Reporting.Outline.TitleOnline"),
                                Value = GetResourceFromKey("DesignInspectorHost.Reporting.Outline.ValueOnline"),
                            },
                        };

            SimpleTable table = new SimpleTable(rowValues, tableColumnsDefinition);
            // The value style name is set on the table before it is passed to the builder.
            table.SetValueStyle = "valueFontBold";
            SimpleTable dd = table;
            // The table is added last, after the image and header.
            builder.AddConnectionResult(dd);
        }
    }
}
