/*
 * Builds an HTML information report for a cross-section item by resolving the section from the
 * stored item and report data, passing it with view settings into a protocol model, and wrapping
 * the written protocol in styles, culture-based page styles and scripts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.GcssModeler;
using SyneLin.MprlClient;
using SyneLin.Common;
using SyneLin.WsLib.WsLibBase;
using SyneLin.WsResources;

namespace SyneLin.WsLibCssService {
    public class CssInfoReport : WsReport<InfoReportData> {
        private IUnitsProvider myUnitsProvider;
        private ICssItem myItem;
        private CultureInfo myRequiredCulture;

        /// <summary>
        /// Keeps the arguments for use when the report is rendered.
        /// </summary>
        public CssInfoReport(IUnitsProvider units, ICssItem item, CultureInfo culture) {
            this.myUnitsProvider = units;
            this.myItem = item;
            this.myRequiredCulture = culture;
        }

        protected override string CreateHtml(string outputDir, InfoReportData data) {
            // The section is rebuilt on each call from the item and the data's service item, using
            // the item's own section save flag.
            ICrossSection css = AppResourcesImplCss.GetCSS(this.myItem, data.CssServiceItemData_, this.myItem.getSectionSaveFlag(), null, 1);
            ProtocolModel html = ReportingUtils.CreateReport(outputDir);
            ReportingUtils.SetCrossSection(html, CleanUpCss(css));
            var reportSettings = ReportingUtils.CreateSettings();
            reportSettings.Add(CreateReportViewSettings(css));
            ReportingUtils.SetSettings(html, reportSettings);
            var writer = new StringBuilder();
            writer.Append(CreateStyles());
            // Page styles take the culture given to the constructor.
            writer.Append(CreatePageStyles("<html><head></head>", this.myRequiredCulture, null));
            writer.Append("<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>");
            ReportingUtils.WriteProtocol(3, html, writer);
            writer.Append("</html>");
            // Scripts are appended after the closing html tag, so they end the returned text.
            writer.Append(CreatePageScripts());
            return  writer.ToString();
        }

        /// <summary>
        /// True only when every component's material is concrete; an empty list also gives true,
        /// while a null section or component collection gives false.
        /// </summary>
        private bool ShowSimpleCharacteristicsTable(ICrossSection css) {
            if (css != null && css.Components != null)
                return !css.Components.Items.Any<ICssComponent>((c => {
                    return (!(c.Material is IMatConcrete));
                }));
            else
                return false;
        }
    }
}
